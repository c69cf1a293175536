/*
 * The name this copy runs under picks the imitated tool, and any name not listed runs the MP4Box
 * imitation.
 */
using System;
using System.IO;

namespace Stubs
{
    /// <summary>
    /// Entry point of the tool stand-ins: the name this copy was started under picks the tool.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string name = Path.GetFileNameWithoutExtension(Environment.GetCommandLineArgs()[0]).ToLowerInvariant();
            try
            {
                switch (name)
                {
                    case "muxer":
                        return Lsmash.Muxer(args);
                    case "remuxer":
                        return Lsmash.Remuxer(args);
                    case "tsmuxer":
                        return TsMuxer.Run(args);
                    case "flvextractcl":
                        return FlvExtract.Run(args);
                    default:
                        return Mp4Box.Run(args);
                }
            }
            catch (Exception ex)
            {
                TextWriter output = name == "tsmuxer" || name == "flvextractcl" ? Console.Out : Console.Error;
                output.WriteLine("Error: " + ex.Message);
                return 1;
            }
        }
    }
}
