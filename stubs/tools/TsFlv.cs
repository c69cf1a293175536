// Stand-ins for tsMuxeR (tsmuxer.exe) and FLV Extract (flvextractcl.exe), which no package registry
// serves here: they take the arguments DestFileSettings builds and demux with the machine's ffmpeg.
// Progress and errors go to stdout, as these tools write them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Stubs
{
    internal static class TsMuxer
    {
        /// <summary>
        /// "x.meta" "outdir": the track the meta file names, written to outdir as
        /// "source name up to its first '.'".track_ID and the extension of its codec.
        /// </summary>
        public static int Run(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("tsMuxeR stand-in (through {0})", Ffmpeg.Version());
                Console.WriteLine("Usage: tsmuxer <media file name> [out file name]");
                return 0;
            }
            if (args.Length != 2)
                throw new Exception("a meta file and an output folder are expected");
            string[] lines = File.ReadAllLines(args[0]);
            // Only a --demux meta file is taken, and only its first track line is read, while
            // tsMuxeR itself also muxes several tracks into TS, M2TS and Blu-ray output.
            if (lines.Length < 2 || !lines[0].StartsWith("MUXOPT") || !lines[0].Contains("--demux"))
                throw new Exception("only --demux meta files are supported by this stand-in");
            Match m = Regex.Match(lines[1], "^\\s*([^,]+),\\s*\"([^\"]+)\",\\s*track=(\\d+)");
            if (!m.Success)
                throw new Exception("meta line not understood: " + lines[1]);
            Dictionary<string, string> extensions = new Dictionary<string, string>
            {
                { "V_MPEG4/ISO/AVC", ".264" }, { "V_MPEGH/ISO/HEVC", ".hevc" }, { "V_MS/VFW/WVC1", ".vc1" }, { "V_MPEG-2", ".mpv" },
                { "A_AAC", ".aac" }, { "A_MP3", ".mpa" }, { "A_AC3", ".ac3" }, { "A_DTS", ".dts" }, { "A_LPCM", ".wav" },
                { "S_HDMV/PGS", ".sup" }, { "S_TEXT/UTF8", ".srt" }
            };
            string codec = m.Groups[1].Value.Trim(), file = m.Groups[2].Value, id = m.Groups[3].Value;
            if (!extensions.ContainsKey(codec))
                throw new Exception("codec " + codec + " is not supported by this stand-in");
            string name = Path.GetFileNameWithoutExtension(file);
            if (name.Contains("."))
                name = name.Substring(0, name.IndexOf('.'));
            string target = Path.Combine(args[1], name + ".track_" + id + extensions[codec]);
            Ffmpeg.Stream s = Ffmpeg.ById(file, id);
            List<string> a = new List<string> { "-i", file, "-map", "0:" + s.Index, "-c", "copy" };
            a.AddRange(Ffmpeg.RawFormat(target));
            a.Add(target);
            Ffmpeg.Check(Console.Out, a);
            Console.WriteLine("Demux complete: \"{0}\"", target);
            return 0;
        }
    }

    internal static class FlvExtract
    {
        /// <summary>-v or -a, -o (overwrite), -d "outdir", "file.flv": the stream to outdir as name.ext.</summary>
        public static int Run(string[] args)
        {
            if (args.Length == 1 && args[0] == "-version")
            {
                Console.WriteLine("FLV Extract stand-in (through {0})", Ffmpeg.Version());
                return 0;
            }
            string kind = null, folder = null, file = null;
            bool overwrite = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "-v": kind = "video"; break;
                    case "-a": kind = "audio"; break;
                    case "-o": overwrite = true; break;
                    case "-d": folder = args[++i]; break;
                    default:
                        if (args[i].StartsWith("-") || file != null)
                            throw new Exception("option " + args[i] + " is not supported by this stand-in");
                        file = args[i];
                        break;
                }
            }
            if (kind == null || file == null)
                throw new Exception("-v or -a and an FLV file are expected");
            Ffmpeg.Stream s = Ffmpeg.Streams(file).Find(x => x.Type == kind);
            if (s == null)
                throw new Exception("no " + kind + " stream in \"" + file + "\"");
            Dictionary<string, string> extensions = new Dictionary<string, string>
            {
                { "h264", ".264" }, { "aac", ".aac" }, { "mp3", ".mp3" }, { "flv1", ".avi" }, { "vp6f", ".avi" }, { "vp6a", ".avi" }
            };
            if (!extensions.ContainsKey(s.Codec))
                throw new Exception("codec " + s.Codec + " is not supported by this stand-in");
            string target = Path.Combine(folder ?? Path.GetDirectoryName(Path.GetFullPath(file)), Path.GetFileNameWithoutExtension(file) + extensions[s.Codec]);
            if (File.Exists(target) && !overwrite)
                throw new Exception("\"" + target + "\" exists (-o overwrites)");
            List<string> a = new List<string> { "-i", file, "-map", "0:" + s.Index, "-c", "copy" };
            // Sorenson and VP6 video are written into an AVI container, as FLV Extract does for
            // these codecs.
            a.AddRange(extensions[s.Codec] == ".avi" ? new[] { "-f", "avi" } : Ffmpeg.RawFormat(target));
            a.Add(target);
            Ffmpeg.Check(Console.Out, a);
            Console.WriteLine("Extracted: \"{0}\"", target);
            return 0;
        }
    }
}
