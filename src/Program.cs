/*
 * Entry point: enables visual styles, keeps GDI text rendering as the default, and then runs
 * MainForm on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace MP4.tool
{
    internal sealed class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
