using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

namespace Stubs
{
    /// <summary>
    /// Runs the machine's ffmpeg and ffprobe for the stand-ins. ffmpeg is started through setpriv
    /// with a parent-death signal, so a stand-in that is killed takes its ffmpeg with it.
    /// </summary>
    internal static class Ffmpeg
    {
        public class Stream
        {
            public int Index, Width, Height;
            public string Id, Type, Codec;
        }

        /// <summary>One track to mux, with the settings the tool was given for it.</summary>
        public class Track
        {
            public string File, Language, Name, Par, Fps, Format;
            public Stream Stream;
            public double Delay;
        }

        /// <summary>
        /// ffmpeg's arguments up to the output format for tracks muxed in this order: each track
        /// is an input of its own, so that its delay (ms), frame rate and format apply to it alone.
        /// The chapters come from an OGM chapter file, or none.
        /// </summary>
        public static List<string> MuxArgs(List<Track> tracks, string chapterFile)
        {
            List<string> a = new List<string>(), opts = new List<string> { "-c", "copy" };
            double end = 0;
            for (int i = 0; i < tracks.Count; i++)
            {
                Track t = tracks[i];
                if (t.Delay != 0)
                    a.AddRange(new[] { "-itsoffset", Seconds(t.Delay / 1000) });
                if (!string.IsNullOrEmpty(t.Fps))
                    a.AddRange(new[] { "-r", t.Fps });
                if (!string.IsNullOrEmpty(t.Format))
                    a.AddRange(new[] { "-f", t.Format });
                a.AddRange(new[] { "-i", t.File });
                end = Math.Max(end, Duration(t.File));
                opts.AddRange(new[] { "-map", i + ":" + t.Stream.Index });
                if (!string.IsNullOrEmpty(t.Language))
                    opts.AddRange(new[] { "-metadata:s:" + i, "language=" + t.Language });
                if (!string.IsNullOrEmpty(t.Name))
                    opts.AddRange(new[] { "-metadata:s:" + i, "handler_name=" + t.Name });
                if (!string.IsNullOrEmpty(t.Par))
                {
                    if (t.Stream.Codec != "h264" && t.Stream.Codec != "hevc")
                        throw new Exception("a pixel aspect ratio is set for AVC and HEVC only by this stand-in");
                    string[] par = t.Par.Split(':', '/');
                    opts.AddRange(new[] { "-bsf:" + i, t.Stream.Codec + "_metadata=sample_aspect_ratio=" + par[0] + "/" + par[1],
                        "-aspect:" + i, t.Stream.Width * int.Parse(par[0]) + ":" + t.Stream.Height * int.Parse(par[1]) });
                }
                if (t.Stream.Type == "subtitle" && t.Stream.Codec != "mov_text" && t.Stream.Codec != "dvd_subtitle")
                    opts.AddRange(new[] { "-c:" + i, "mov_text" });
            }
            if (chapterFile != null)
            {
                a.AddRange(new[] { "-i", MetadataFile(ReadOgmChapters(chapterFile), end) });
                opts.AddRange(new[] { "-map_chapters", tracks.Count.ToString() });
            }
            else
                opts.AddRange(new[] { "-map_chapters", "-1" });
            a.AddRange(opts);
            return a;
        }

        /// <summary>
        /// A raw stream's container follows the target's extension, as the program names it.
        /// </summary>
        public static string[] RawFormat(string target)
        {
            switch (Path.GetExtension(target).ToLowerInvariant())
            {
                case ".h264": case ".264": return new[] { "-bsf:v", "h264_mp4toannexb", "-f", "h264" };
                case ".hevc": case ".h265": case ".265": return new[] { "-bsf:v", "hevc_mp4toannexb", "-f", "hevc" };
                case ".aac": return new[] { "-f", "adts" };
                case ".m4v": return new[] { "-f", "m4v" };
                case ".m1v": case ".m2v": case ".mpv": return new[] { "-f", "mpeg2video" };
                case ".mpa": return new[] { "-f", "mp2" };
                case ".mp3": return new[] { "-f", "mp3" };
                case ".dts": return new[] { "-f", "dts" };
                case ".vc1": return new[] { "-f", "vc1" };
                case ".sup": return new[] { "-f", "sup" };
                case ".idx": throw new Exception("VobSub output is not supported by this stand-in");
                case ".srt": return new[] { "-c:s", "srt", "-f", "srt" };
            }
            return new string[0];
        }

        public static string Version()
        {
            string first = Capture("ffmpeg", "-version").Split('\n')[0];
            string[] words = first.Split(' ');
            return words.Length > 2 ? "ffmpeg " + words[2] : first;
        }

        /// <summary>
        /// Runs ffmpeg with args, hands each progress or error line to output and returns the exit
        /// code. The last lines ffmpeg wrote are kept in LastError.
        /// </summary>
        public static int Run(TextWriter output, List<string> args)
        {
            List<string> all = new List<string> { "--pdeathsig", "KILL", "ffmpeg", "-hide_banner", "-nostdin", "-y", "-loglevel", "error", "-stats" };
            all.AddRange(args);
            Process p = Start("setpriv", all, false);
            string line;
            LastError = string.Empty;
            while ((line = p.StandardError.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                    continue;
                output.WriteLine(line);
                if (!line.Contains("time="))
                    LastError = line;
            }
            p.WaitForExit();
            return p.ExitCode;
        }

        public static string LastError { get; private set; }

        /// <summary>Runs ffmpeg and throws with its last error line when it fails.</summary>
        public static void Check(TextWriter output, List<string> args)
        {
            if (Run(output, args) != 0)
                throw new Exception("ffmpeg failed: " + LastError);
        }

        public static List<Stream> Streams(string file)
        {
            List<Stream> streams = new List<Stream>();
            Stream s = null;
            foreach (string raw in Capture("ffprobe", "-v", "error", "-show_entries", "stream=index,id,codec_type,codec_name,width,height", file).Split('\n'))
            {
                string line = raw.Trim();
                if (line == "[STREAM]")
                    s = new Stream();
                else if (line == "[/STREAM]" && s != null && !streams.Exists(x => x.Index == s.Index))
                    streams.Add(s);
                else if (s != null && line.Contains("="))
                {
                    string key = line.Substring(0, line.IndexOf('=')), value = line.Substring(line.IndexOf('=') + 1);
                    if (key == "index") s.Index = int.Parse(value);
                    else if (key == "id") s.Id = value;
                    else if (key == "codec_type") s.Type = value;
                    else if (key == "codec_name") s.Codec = value;
                    else if (key == "width") int.TryParse(value, out s.Width);
                    else if (key == "height") int.TryParse(value, out s.Height);
                }
            }
            return streams;
        }

        /// <summary>
        /// The stream a track id names, as MediaInfo reports it: the container's own id (MP4 track
        /// id, MPEG-TS PID) where ffprobe knows one, else the track number counted from 1.
        /// </summary>
        public static Stream ById(string file, string id)
        {
            List<Stream> streams = Streams(file);
            int wanted = int.Parse(id.Trim(), CultureInfo.InvariantCulture);
            Stream s = streams.Find(x => x.Id != null && x.Id.StartsWith("0x") && Convert.ToInt32(x.Id.Substring(2), 16) == wanted);
            if (s == null && !streams.Exists(x => x.Id != null && x.Id.StartsWith("0x")))
                s = streams.Find(x => x.Index == wanted - 1);
            if (s == null)
                throw new Exception(string.Format("no track with id {0} in \"{1}\"", id, file));
            return s;
        }

        public static double Duration(string file)
        {
            string d = Capture("ffprobe", "-v", "error", "-show_entries", "format=duration", "-of", "default=nw=1:nk=1", file).Trim();
            double seconds;
            return double.TryParse(d, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) ? seconds : 0;
        }

        /// <summary>Chapters of a file as (start in seconds, title).</summary>
        public static List<KeyValuePair<double, string>> Chapters(string file)
        {
            List<KeyValuePair<double, string>> chapters = new List<KeyValuePair<double, string>>();
            double start = 0;
            string title = string.Empty;
            foreach (string raw in Capture("ffprobe", "-v", "error", "-show_entries", "chapter=start_time:chapter_tags=title", file).Split('\n'))
            {
                string line = raw.Trim();
                if (line.StartsWith("start_time="))
                    start = double.Parse(line.Substring(11), CultureInfo.InvariantCulture);
                else if (line.StartsWith("TAG:title="))
                    title = line.Substring(10);
                else if (line == "[/CHAPTER]")
                {
                    chapters.Add(new KeyValuePair<double, string>(start, title));
                    title = string.Empty;
                }
            }
            return chapters;
        }

        /// <summary>Reads OGM chapter text: CHAPTER01=HH:MM:SS.mmm and CHAPTER01NAME=title.</summary>
        public static List<KeyValuePair<double, string>> ReadOgmChapters(string file)
        {
            SortedDictionary<string, double> starts = new SortedDictionary<string, double>();
            Dictionary<string, string> names = new Dictionary<string, string>();
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim().TrimStart('\uFEFF');
                int eq = line.IndexOf('=');
                if (!line.StartsWith("CHAPTER") || eq < 0)
                    continue;
                string key = line.Substring(0, eq), value = line.Substring(eq + 1);
                if (key.EndsWith("NAME"))
                    names[key.Substring(0, key.Length - 4)] = value;
                else
                    starts[key] = TimeSpan.Parse(value, CultureInfo.InvariantCulture).TotalSeconds;
            }
            List<KeyValuePair<double, string>> chapters = new List<KeyValuePair<double, string>>();
            foreach (KeyValuePair<string, double> s in starts)
                chapters.Add(new KeyValuePair<double, string>(s.Value, names.ContainsKey(s.Key) ? names[s.Key] : string.Empty));
            return chapters;
        }

        public static string OgmText(List<KeyValuePair<double, string>> chapters)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < chapters.Count; i++)
            {
                sb.AppendFormat("CHAPTER{0:00}={1}\r\n", i + 1, Clock(chapters[i].Key));
                sb.AppendFormat("CHAPTER{0:00}NAME={1}\r\n", i + 1, chapters[i].Value);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes chapters as an ffmetadata file for ffmpeg's -map_chapters; each ends where the
        /// next starts, the last at end.
        /// </summary>
        public static string MetadataFile(List<KeyValuePair<double, string>> chapters, double end)
        {
            StringBuilder sb = new StringBuilder(";FFMETADATA1\n");
            for (int i = 0; i < chapters.Count; i++)
            {
                long start = (long)(chapters[i].Key * 1000);
                long stop = i + 1 < chapters.Count ? (long)(chapters[i + 1].Key * 1000) : Math.Max(start + 1, (long)(end * 1000));
                sb.AppendFormat("[CHAPTER]\nTIMEBASE=1/1000\nSTART={0}\nEND={1}\ntitle={2}\n", start, stop, chapters[i].Value.Replace("=", "\\=").Replace(";", "\\;").Replace("#", "\\#"));
            }
            string path = TempFile(".txt");
            File.WriteAllText(path, sb.ToString());
            return path;
        }

        public static string Clock(double seconds)
        {
            return TimeSpan.FromMilliseconds(Math.Round(seconds * 1000)).ToString(@"hh\:mm\:ss\.fff");
        }

        public static string Seconds(double seconds)
        {
            return seconds.ToString("0.###", CultureInfo.InvariantCulture);
        }

        /// <summary>A file in the system temp folder, removed when the stand-in ends normally.</summary>
        public static string TempFile(string extension)
        {
            string path = Path.Combine(Path.GetTempPath(), "stub_" + Guid.NewGuid().ToString("N") + extension);
            AppDomain.CurrentDomain.ProcessExit += delegate { File.Delete(path); };
            return path;
        }

        private static string Capture(string program, params string[] args)
        {
            Process p = Start(program, args, true);
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        private static Process Start(string program, IEnumerable<string> args, bool readOut)
        {
            StringBuilder line = new StringBuilder();
            foreach (string a in args)
                line.Append(" \"").Append(a.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
            ProcessStartInfo psi = new ProcessStartInfo(program, line.ToString());
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = readOut;
            psi.RedirectStandardError = !readOut;
            return Process.Start(psi);
        }
    }
}
