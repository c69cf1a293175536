// Stand-in for the MediaInfo .NET wrapper (MediaInfoDLL.cs) that ships with the Windows library:
// only the members the program calls. It hands on to the machine's libmediainfo, which the build
// links as mediainfo.dll next to the program, through its MediaInfoA_* entry points with UTF-8
// strings.
using System;
using System.Runtime.InteropServices;

namespace MediaInfoLib
{
    public enum StreamKind
    {
        General = 0,
        Video = 1,
        Audio = 2,
        Text = 3,
        Other = 4,
        Image = 5,
        Menu = 6
    }

    public class MediaInfo
    {
        [DllImport("mediainfo.dll")]
        private static extern IntPtr MediaInfoA_New();
        [DllImport("mediainfo.dll")]
        private static extern IntPtr MediaInfoA_Open(IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] string fileName);
        [DllImport("mediainfo.dll")]
        private static extern void MediaInfoA_Close(IntPtr handle);
        [DllImport("mediainfo.dll")]
        private static extern IntPtr MediaInfoA_Inform(IntPtr handle, IntPtr reserved);
        [DllImport("mediainfo.dll")]
        private static extern IntPtr MediaInfoA_Get(IntPtr handle, IntPtr streamKind, IntPtr streamNumber, [MarshalAs(UnmanagedType.LPStr)] string parameter, IntPtr infoKind, IntPtr searchKind);
        [DllImport("mediainfo.dll")]
        private static extern IntPtr MediaInfoA_Option(IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] string option, [MarshalAs(UnmanagedType.LPStr)] string value);
        [DllImport("mediainfo.dll")]
        private static extern IntPtr MediaInfoA_Count_Get(IntPtr handle, IntPtr streamKind, IntPtr streamNumber);

        private readonly IntPtr handle;

        public MediaInfo()
        {
            handle = MediaInfoA_New();
            Option("CharSet", "UTF-8");
        }

        public int Open(string fileName)
        {
            return (int)MediaInfoA_Open(handle, fileName);
        }

        public void Close()
        {
            MediaInfoA_Close(handle);
        }

        public string Inform()
        {
            return Text(MediaInfoA_Inform(handle, IntPtr.Zero));
        }

        // Info kind 1 is the text of the field, search kind 0 looks the parameter up by name.
        public string Get(StreamKind streamKind, int streamNumber, string parameter)
        {
            return Text(MediaInfoA_Get(handle, (IntPtr)streamKind, (IntPtr)streamNumber, parameter, (IntPtr)1, IntPtr.Zero));
        }

        public string Option(string option, string value)
        {
            return Text(MediaInfoA_Option(handle, option, value));
        }

        public string Option(string option)
        {
            return Option(option, "");
        }

        // A stream number of -1 asks for the number of streams of that kind.
        public int Count_Get(StreamKind streamKind)
        {
            return (int)MediaInfoA_Count_Get(handle, (IntPtr)streamKind, (IntPtr)(-1));
        }

        private static string Text(IntPtr p)
        {
            return p == IntPtr.Zero ? string.Empty : Marshal.PtrToStringAnsi(p);
        }
    }
}
