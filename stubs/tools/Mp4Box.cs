// Stand-in for GPAC's MP4Box, which no package registry serves here: it takes exactly the
// arguments the program builds (DestFileSettings, FileInfos.ParseMp4Chapter, GetVersionMp4box) and
// does the work with the machine's ffmpeg. Progress and errors go to stderr, as MP4Box writes them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Stubs
{
    internal static class Mp4Box
    {
        private static readonly TextWriter Log = Console.Error;

        public static int Run(string[] args)
        {
            List<string> adds = new List<string>(), cats = new List<string>();
            string chap = null, brand = null, copyright = null, tags = null, target = null;
            bool ipod = false;
            if (args.Length == 0)
                throw new Exception("no option given");
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "-version":
                        Log.WriteLine("MP4Box stand-in (through {0})", Ffmpeg.Version());
                        return 0;
                    case "-info":
                        return Info(args[i + 1]);
                    case "-add": adds.Add(args[++i]); break;
                    case "-cat": cats.Add(args[++i]); break;
                    case "-chap": chap = args[++i]; break;
                    case "-ipod": ipod = true; break;
                    case "-brand": brand = args[++i]; break;
                    case "-cprt": copyright = args[++i]; break;
                    case "-itags": tags = args[++i]; break;
                    case "-new": target = args[++i]; break;
                    case "-raw":
                    case "-avi":
                    case "-single":
                        return Extract(args[i], args[i + 1], args[i + 2], Out(args, i + 3));
                    case "-aviraw":
                        return Save(new List<string> { "-i", args[i + 2], "-map", args[i + 1] == "audio" ? "0:a:0" : "0:v:0", "-c", "copy" }, Out(args, i + 3));
                    case "-dump-chap":
                        List<KeyValuePair<double, string>> chapters = Ffmpeg.Chapters(args[i + 1]);
                        if (chapters.Count == 0)
                            throw new Exception("no chapters in \"" + args[i + 1] + "\"");
                        File.WriteAllText(Out(args, i + 2), Ffmpeg.OgmText(chapters));
                        Log.WriteLine("Chapters written to \"{0}\"", Out(args, i + 2));
                        return 0;
                    case "-srt":
                    case "-ttxt":
                        bool toSrt = args[i] == "-srt";
                        if (args[i + 2] == "-out")
                            return Convert(args[i + 1], Out(args, i + 2), toSrt);
                        return Text(args[i + 1], args[i + 2], Out(args, i + 3), toSrt);
                    case "-splits":
                        return SplitSize(long.Parse(args[i + 1], CultureInfo.InvariantCulture) * 1024, args[i + 2]);
                    case "-split":
                        return Segments(args[i + 2], double.Parse(args[i + 1], CultureInfo.InvariantCulture));
                    case "-splitx":
                        string[] range = args[i + 1].Split(':');
                        return Save(new List<string> { "-ss", range[0], "-to", range[1], "-i", args[i + 2], "-map", "0", "-c", "copy" }, Out(args, i + 3));
                    default:
                        throw new Exception("option " + args[i] + " is not supported by this stand-in");
                }
            }
            if (target == null)
                throw new Exception("no output file given (-new)");
            if (cats.Count > 0)
                return Cat(cats, target);
            if (adds.Count == 0)
                throw new Exception("nothing to import (-add)");
            return Mux(adds, chap, brand, copyright, tags, ipod, target);
        }

        private static string Out(string[] args, int i)
        {
            if (i + 1 >= args.Length || args[i] != "-out")
                throw new Exception("-out \"file\" expected");
            return args[i + 1];
        }

        /// <summary>One line per chapter, "Chapter #N - HH:MM:SS.mmm - "Title"", CRLF ended.</summary>
        private static int Info(string file)
        {
            List<KeyValuePair<double, string>> chapters = Ffmpeg.Chapters(file);
            Log.Write("* Movie Info * \"{0}\" - {1} tracks - {2} chapters\r\n", file, Ffmpeg.Streams(file).Count, chapters.Count);
            for (int i = 0; i < chapters.Count; i++)
                Log.Write("Chapter #{0} - {1} - \"{2}\"\r\n", i + 1, Ffmpeg.Clock(chapters[i].Key), chapters[i].Value);
            return 0;
        }

        private static int Mux(List<string> adds, string chap, string brand, string copyright, string tags, bool ipod, string target)
        {
            List<Ffmpeg.Track> tracks = new List<Ffmpeg.Track>();
            foreach (string spec in adds)
            {
                string file, fragment;
                List<KeyValuePair<string, string>> options = SplitAdd(spec, out file, out fragment);
                if (Path.GetExtension(file).ToLowerInvariant() == ".ttxt")
                {
                    // MP4Box imports a .ttxt file itself. Here it is first rewritten as SRT in a
                    // temp file for ffmpeg, and MuxArgs then stores that subtitle as mov_text.
                    string srt = Ffmpeg.TempFile(".srt");
                    File.WriteAllText(srt, ToSrt(XDocument.Load(file)));
                    file = srt;
                }
                List<Ffmpeg.Stream> streams = Ffmpeg.Streams(file).FindAll(s => s.Type == "video" || s.Type == "audio" || s.Type == "subtitle");
                if (fragment == "video" || fragment == "audio")
                    streams = streams.FindAll(s => s.Type == fragment).Take(1).ToList();
                else if (fragment != null)
                    streams = new List<Ffmpeg.Stream> { Ffmpeg.ById(file, fragment) };
                if (streams.Count == 0)
                    throw new Exception("no track to import in \"" + file + "\"");
                foreach (Ffmpeg.Stream s in streams)
                {
                    Ffmpeg.Track t = new Ffmpeg.Track { File = file, Stream = s };
                    foreach (KeyValuePair<string, string> o in options)
                    {
                        switch (o.Key)
                        {
                            case "lang": t.Language = o.Value; break;
                            case "name": t.Name = o.Value; break;
                            case "delay": t.Delay = double.Parse(o.Value, CultureInfo.InvariantCulture); break;
                            case "par": t.Par = o.Value; break;
                            case "fps": t.Fps = o.Value; break;
                            case "ext": t.Format = o.Value; break;
                            case "sbr": Log.WriteLine("Note: :sbr taken; the AAC stream is copied as it is, its SBR signalled implicitly."); break;
                            default: throw new Exception("-add option :" + o.Key + " is not supported by this stand-in");
                        }
                    }
                    tracks.Add(t);
                }
            }
            List<string> a = Ffmpeg.MuxArgs(tracks, chap);
            if (!string.IsNullOrEmpty(brand))
                a.AddRange(new[] { "-brand", brand });
            if (copyright != null)
                a.AddRange(new[] { "-metadata", "copyright=" + copyright });
            if (tags != null)
                a.AddRange(Tags(tags));
            a.AddRange(new[] { "-f", ipod ? "ipod" : "mp4" });
            return Save(a, target);
        }

        /// <summary>
        /// Splits "file#fragment:opt=value:..." at the longest prefix that is an existing file.
        /// Options are split at ':'; a piece without '=' (the ':' of ":par=16:11") belongs to the
        /// one before it, save the flag "sbr".
        /// </summary>
        public static List<KeyValuePair<string, string>> SplitAdd(string spec, out string file, out string fragment)
        {
            int cut = spec.Length;
            while (cut > 0 && !(File.Exists(spec.Substring(0, cut)) && (cut == spec.Length || spec[cut] == '#' || spec[cut] == ':')))
                cut--;
            if (cut == 0)
                throw new Exception("file not found: \"" + spec + "\"");
            file = spec.Substring(0, cut);
            string rest = spec.Substring(cut);
            fragment = null;
            if (rest.StartsWith("#"))
            {
                int colon = rest.IndexOf(':');
                fragment = colon < 0 ? rest.Substring(1) : rest.Substring(1, colon - 1);
                rest = colon < 0 ? string.Empty : rest.Substring(colon);
            }
            return Pairs(rest.TrimStart(':'));
        }

        public static List<KeyValuePair<string, string>> Pairs(string text)
        {
            List<string> pieces = new List<string>();
            foreach (string piece in text.Split(':'))
            {
                if (pieces.Count > 0 && !piece.Contains("=") && piece != "sbr")
                    pieces[pieces.Count - 1] += ":" + piece;
                else if (piece.Length > 0)
                    pieces.Add(piece);
            }
            return pieces.ConvertAll(p => p.Contains("=") ? new KeyValuePair<string, string>(p.Substring(0, p.IndexOf('=')), p.Substring(p.IndexOf('=') + 1)) : new KeyValuePair<string, string>(p, string.Empty));
        }

        /// <summary>-itags names, as the tag dialog writes them, as ffmpeg's MP4 metadata keys.</summary>
        public static List<string> Tags(string tags)
        {
            Dictionary<string, string> keys = new Dictionary<string, string>
            {
                { "name", "title" }, { "artist", "artist" }, { "album", "album" }, { "album_artist", "album_artist" },
                { "tracknum", "track" }, { "disk", "disc" }, { "group", "grouping" }, { "compilation", "compilation" },
                { "writer", "composer" }, { "composer", "composer" }, { "genre", "genre" }, { "created", "date" },
                { "tool", "encoding_tool" }, { "tempo", "tmpo" }, { "comment", "comment" }
            };
            List<string> a = new List<string>();
            foreach (KeyValuePair<string, string> t in Pairs(tags))
            {
                if (!keys.ContainsKey(t.Key))
                    throw new Exception("tag " + t.Key + " is not supported by this stand-in");
                string value = t.Key == "compilation" ? (t.Value == "yes" ? "1" : "0") : t.Value;
                a.AddRange(new[] { "-metadata", keys[t.Key] + "=" + value });
            }
            return a;
        }

        private static int Extract(string mode, string id, string file, string target)
        {
            Ffmpeg.Stream s = Ffmpeg.ById(file, id);
            List<string> a = new List<string> { "-i", file, "-map", "0:" + s.Index, "-c", "copy" };
            if (mode == "-avi")
                a.AddRange(s.Codec == "h264" ? new[] { "-bsf:v", "h264_mp4toannexb", "-f", "avi" } : new[] { "-f", "avi" });
            else if (mode == "-single")
                a.AddRange(new[] { "-f", "mp4" });
            return Save(a, target);
        }

        private static int Save(List<string> a, string target)
        {
            if (!a.Contains("-f"))
                a.AddRange(Ffmpeg.RawFormat(target));
            a.Add(target);
            Ffmpeg.Check(Log, a);
            Log.WriteLine("Saved \"{0}\"", target);
            return 0;
        }

        /// <summary>
        /// A timed-text track to "out name"_ID_text.srt or .ttxt, the name the program expects.
        /// </summary>
        private static int Text(string id, string file, string output, bool toSrt)
        {
            string target = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(output)), Path.GetFileNameWithoutExtension(output) + "_" + id + "_text" + (toSrt ? ".srt" : ".ttxt"));
            Ffmpeg.Stream s = Ffmpeg.ById(file, id);
            string srt = toSrt ? target : Ffmpeg.TempFile(".srt");
            Save(new List<string> { "-i", file, "-map", "0:" + s.Index }, srt);
            if (!toSrt)
                File.WriteAllText(target, ToTtxt(File.ReadAllText(srt)), new UTF8Encoding(false));
            Log.WriteLine("Saved \"{0}\"", target);
            return 0;
        }

        private static int Convert(string source, string target, bool toSrt)
        {
            File.WriteAllText(target, toSrt ? ToSrt(XDocument.Load(source)) : ToTtxt(File.ReadAllText(source)), new UTF8Encoding(false));
            Log.WriteLine("Converted \"{0}\" to \"{1}\"", source, target);
            return 0;
        }

        /// <summary>SRT cues as GPAC timed-text samples: one sample at each start, an empty one at each end.</summary>
        public static string ToTtxt(string srt)
        {
            // The header is fixed: a 400 by 60 box, centred text at the bottom and a single Serif
            // font, whatever the source track held. MP4Box takes these values from the track's own
            // sample description.
            XElement stream = new XElement("TextStream", new XAttribute("version", "1.1"),
                new XElement("TextStreamHeader", new XAttribute("width", "400"), new XAttribute("height", "60"),
                    new XElement("TextSampleDescription", new XAttribute("horizontalJustification", "center"), new XAttribute("verticalJustification", "bottom"),
                        new XElement("FontTable", new XElement("FontTableEntry", new XAttribute("fontName", "Serif"), new XAttribute("fontID", "1"))))));
            double last = -1;
            foreach (string block in srt.Replace("\r\n", "\n").Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] lines = block.Trim('\n').Split('\n');
                int timing = Array.FindIndex(lines, l => l.Contains("-->"));
                if (timing < 0)
                    continue;
                string[] times = lines[timing].Split(new[] { "-->" }, StringSplitOptions.None);
                double start = SrtTime(times[0]), end = SrtTime(times[1]);
                if (last >= 0 && start > last)
                    stream.Add(Sample(last, string.Empty));
                stream.Add(Sample(start, string.Join("\n", lines.Skip(timing + 1))));
                last = end;
            }
            if (last >= 0)
                stream.Add(Sample(last, string.Empty));
            return new XDeclaration("1.0", "UTF-8", null) + "\n<!-- GPAC 3GPP Text Stream -->\n" + stream;
        }

        private static XElement Sample(double time, string text)
        {
            return new XElement("TextSample", new XAttribute("sampleTime", Ffmpeg.Clock(time)), new XAttribute(XNamespace.Xml + "space", "preserve"), text);
        }

        /// <summary>Each sample with text becomes a cue that lasts until the next sample.</summary>
        public static string ToSrt(XDocument ttxt)
        {
            List<XElement> samples = ttxt.Descendants("TextSample").ToList();
            StringBuilder sb = new StringBuilder();
            int n = 0;
            for (int i = 0; i < samples.Count; i++)
            {
                string text = samples[i].Value;
                if (text.Trim().Length == 0)
                    continue;
                double start = Time(samples[i]), end = i + 1 < samples.Count ? Time(samples[i + 1]) : start + 2;
                sb.AppendFormat("{0}\r\n{1} --> {2}\r\n{3}\r\n\r\n", ++n, Ffmpeg.Clock(start).Replace('.', ','), Ffmpeg.Clock(end).Replace('.', ','), text.Replace("\n", "\r\n"));
            }
            return sb.ToString();
        }

        private static double Time(XElement sample)
        {
            return TimeSpan.Parse((string)sample.Attribute("sampleTime"), CultureInfo.InvariantCulture).TotalSeconds;
        }

        private static double SrtTime(string text)
        {
            return TimeSpan.Parse(text.Trim().Replace(',', '.'), CultureInfo.InvariantCulture).TotalSeconds;
        }

        /// <summary>Parts of at most limit bytes: the part length is shortened until every part fits.</summary>
        private static int SplitSize(long limit, string file)
        {
            long size = new FileInfo(file).Length;
            double duration = Ffmpeg.Duration(file);
            for (double share = 0.9; share > 0.05; share *= 0.7)
            {
                Segments(file, Math.Max(0.1, duration * limit / size * share));
                if (SegmentFiles(file).TrueForAll(p => new FileInfo(p).Length <= limit))
                    return 0;
                SegmentFiles(file).ForEach(File.Delete);
            }
            throw new Exception("parts of at most " + limit / 1024 + " kB could not be cut");
        }

        private static List<string> SegmentFiles(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            return Directory.GetFiles(Path.GetDirectoryName(Path.GetFullPath(file)), name + "_???" + Path.GetExtension(file)).ToList();
        }

        /// <summary>Parts of that length next to the source: name_001.ext, name_002.ext, ...</summary>
        private static int Segments(string file, double seconds)
        {
            string pattern = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), Path.GetFileNameWithoutExtension(file) + "_%03d" + Path.GetExtension(file));
            string format = Path.GetExtension(file).ToLowerInvariant() == ".mov" ? "mov" : "mp4";
            List<string> a = new List<string> { "-i", file, "-map", "0", "-c", "copy", "-f", "segment", "-segment_time", Ffmpeg.Seconds(seconds),
                "-reset_timestamps", "1", "-segment_format", format, "-segment_start_number", "1" };
            return Save(a, pattern);
        }

        private static int Cat(List<string> files, string target)
        {
            string list = Ffmpeg.TempFile(".txt");
            File.WriteAllLines(list, files.ConvertAll(f => "file '" + Path.GetFullPath(f).Replace("'", "'\\''") + "'"));
            return Save(new List<string> { "-f", "concat", "-safe", "0", "-i", list, "-map", "0", "-c", "copy", "-f", "mp4" }, target);
        }
    }
}
