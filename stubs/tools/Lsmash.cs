// Stand-ins for the L-SMASH muxer (muxer.exe) and remuxer (remuxer.exe), which no package registry
// serves here: they take the arguments DestFileSettings.GenerateCmdlnsMuxLsmash builds and do the
// work with the machine's ffmpeg. Progress and errors go to stderr, as L-SMASH writes them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Stubs
{
    internal static class Lsmash
    {
        private static readonly TextWriter Log = Console.Error;

        private static readonly Dictionary<string, string> TagOptions = new Dictionary<string, string>
        {
            { "--title", "title" }, { "--artist", "artist" }, { "--album-name", "album" }, { "--album-artist", "album_artist" },
            { "--grouping", "grouping" }, { "--composer", "composer" }, { "--genre", "genre" }, { "--release-date", "date" },
            { "--encoder", "encoding_tool" }, { "--tempo", "tmpo" }, { "--comment", "comment" }, { "--copyright-notice", "copyright" }
        };

        /// <summary>
        /// Elementary streams, one per -i "file"?option=value,...; the file format, tags and
        /// chapters of the output.
        /// </summary>
        public static int Muxer(string[] args)
        {
            if (args.Length == 0)
                return Usage("muxer", "-i input[?options] [-i input[?options] ...] -o output");
            List<Ffmpeg.Track> tracks = new List<Ffmpeg.Track>();
            List<string> output = new List<string>();
            string format = "mp4", chapters = null, target = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-i")
                {
                    string file, rest;
                    Split(args[++i], out file, out rest);
                    List<Ffmpeg.Stream> streams = Ffmpeg.Streams(file);
                    if (streams.Count != 1)
                        throw new Exception("\"" + file + "\" is not an elementary stream");
                    Ffmpeg.Track t = new Ffmpeg.Track { File = file, Stream = streams[0] };
                    foreach (KeyValuePair<string, string> o in Options(rest))
                    {
                        if (o.Key == "fps")
                            t.Fps = o.Value;
                        else if (o.Key == "encoder-delay")
                            t.Delay = double.Parse(o.Value, CultureInfo.InvariantCulture);
                        else if (!Common(t, o))
                            throw new Exception("input option " + o.Key + " is not supported by this stand-in");
                    }
                    tracks.Add(t);
                }
                else if (args[i] == "--file-format")
                {
                    // Only m4a, m4v, 3gp, 3g2 and mov are taken. An explicit "mp4" throws in this
                    // stub, while the L-SMASH muxer accepts it. Without the option, the output
                    // here is MP4.
                    switch (args[++i])
                    {
                        case "m4a": case "m4v": format = "ipod"; break;
                        case "3gp": case "3g2": case "mov": format = args[i]; break;
                        default: throw new Exception("file format " + args[i] + " is not supported by this stand-in");
                    }
                }
                else if (TagOptions.ContainsKey(args[i]))
                    output.AddRange(new[] { "-metadata", TagOptions[args[i]] + "=" + args[++i] });
                else if (!Output(args, ref i, ref chapters, ref target))
                    throw new Exception("option " + args[i] + " is not supported by this stand-in");
            }
            return Save(tracks, chapters, output, format, target);
        }

        /// <summary>
        /// MP4 inputs, -i "file"?ID:option=value,...?ID:remove: every track of the file but the
        /// removed ones, in the file's order, each with its options.
        /// </summary>
        public static int Remuxer(string[] args)
        {
            if (args.Length == 0)
                return Usage("remuxer", "-i input[?[track_number1]:[track_parameter1],[track_parameter2],...] [-i ...] -o output");
            List<Ffmpeg.Track> tracks = new List<Ffmpeg.Track>();
            string chapters = null, target = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-i")
                {
                    string file, rest;
                    Split(args[++i], out file, out rest);
                    Dictionary<string, string> settings = new Dictionary<string, string>();
                    foreach (string group in rest.Split(new[] { '?' }, StringSplitOptions.RemoveEmptyEntries))
                        settings[group.Substring(0, group.IndexOf(':')).Trim()] = group.Substring(group.IndexOf(':') + 1);
                    List<Ffmpeg.Stream> streams = Ffmpeg.Streams(file).FindAll(s => s.Type == "video" || s.Type == "audio" || s.Type == "subtitle");
                    foreach (Ffmpeg.Stream s in streams)
                    {
                        string id = s.Id != null && s.Id.StartsWith("0x") ? Convert.ToInt32(s.Id.Substring(2), 16).ToString() : (s.Index + 1).ToString();
                        string options;
                        settings.TryGetValue(id, out options);
                        settings.Remove(id);
                        if (options == "remove")
                            continue;
                        Ffmpeg.Track t = new Ffmpeg.Track { File = file, Stream = s };
                        foreach (KeyValuePair<string, string> o in Options(options ?? string.Empty))
                        {
                            if (o.Key == "seek")
                                t.Delay = double.Parse(o.Value, CultureInfo.InvariantCulture);
                            else if (!Common(t, o))
                                throw new Exception("track option " + o.Key + " is not supported by this stand-in");
                        }
                        tracks.Add(t);
                    }
                    if (settings.Count > 0)
                        throw new Exception(string.Format("no track {0} in \"{1}\"", string.Join(", ", settings.Keys), file));
                }
                else if (!Output(args, ref i, ref chapters, ref target))
                    throw new Exception("option " + args[i] + " is not supported by this stand-in");
            }
            return Save(tracks, chapters, new List<string>(), "mp4", target);
        }

        private static int Usage(string name, string usage)
        {
            Log.WriteLine("Usage: {0} {1}", name, usage);
            Log.WriteLine("L-SMASH {0} stand-in (through {1})", name, Ffmpeg.Version());
            return 1;
        }

        private static bool Output(string[] args, ref int i, ref string chapters, ref string target)
        {
            if (args[i] == "--chapter")
                chapters = args[++i];
            else if (args[i] == "-o")
                target = args[++i];
            else
                return false;
            return true;
        }

        private static bool Common(Ffmpeg.Track t, KeyValuePair<string, string> o)
        {
            if (o.Key == "language")
                t.Language = o.Value;
            else if (o.Key == "handler")
                t.Name = o.Value;
            else if (o.Key == "sbr")
                Log.WriteLine("Note: sbr taken; the AAC stream is copied as it is, its SBR signalled implicitly.");
            else
                return false;
            return true;
        }

        /// <summary>Splits "file?rest" at the longest prefix that is an existing file.</summary>
        private static void Split(string spec, out string file, out string rest)
        {
            int cut = spec.Length;
            while (cut > 0 && !(File.Exists(spec.Substring(0, cut)) && (cut == spec.Length || spec[cut] == '?')))
                cut--;
            if (cut == 0)
                throw new Exception("file not found: \"" + spec + "\"");
            file = spec.Substring(0, cut);
            rest = spec.Substring(cut).TrimStart('?');
        }

        private static List<KeyValuePair<string, string>> Options(string text)
        {
            List<KeyValuePair<string, string>> options = new List<KeyValuePair<string, string>>();
            foreach (string o in text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = o.IndexOf('=');
                options.Add(eq < 0 ? new KeyValuePair<string, string>(o.Trim(), string.Empty) : new KeyValuePair<string, string>(o.Substring(0, eq).Trim(), o.Substring(eq + 1)));
            }
            return options;
        }

        private static int Save(List<Ffmpeg.Track> tracks, string chapters, List<string> output, string format, string target)
        {
            if (target == null)
                throw new Exception("no output file given (-o)");
            if (tracks.Count == 0)
                throw new Exception("no input given (-i)");
            List<string> a = Ffmpeg.MuxArgs(tracks, chapters);
            a.AddRange(output);
            a.AddRange(new[] { "-f", format, target });
            Ffmpeg.Check(Log, a);
            Log.WriteLine("Muxing completed: \"{0}\"", target);
            return 0;
        }
    }
}
