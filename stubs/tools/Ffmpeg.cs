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
            public string Id, Type, Codec, Language, Title;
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
            if (Environment.GetEnvironmentVariable("STUB_DEBUG") != null) output.WriteLine(string.Join(" | ", all));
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
            foreach (string raw in Capture("ffprobe", "-v", "error", "-show_entries", "stream=index,id,codec_type,codec_name,width,height:stream_tags=language,title,handler_name", file).Split('\n'))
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
                    else if (key == "TAG:language") s.Language = value;
                    else if (key == "TAG:title" || (key == "TAG:handler_name" && s.Title == null)) s.Title = value;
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
