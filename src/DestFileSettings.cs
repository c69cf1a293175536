/*
 * Holds the output settings for one source media file and turns them into lists of Job command
 * lines for the external tools whose paths MainForm supplies: MP4Box, mkvextract, flvextract, the
 * TS muxer, and the L-SMASH muxer and remuxer. The constructor copies a FileInfos snapshot,
 * including its own list of Track objects. Callers then adjust settings such as SavePath, CodecId,
 * CmdOptions, SplMode and the split times before calling a generator. Each generator returns jobs
 * in run order. Helper jobs that extract a track to a temp file come first, and the final job,
 * whose arguments name those temp files, comes last. Time-based split modes log a parse failure
 * and return null instead of a list.
 */
namespace MP4.tool
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;

    public class DestFileSettings
    {
        /// <summary>
        /// Raw split entries as set through SplitTimes. What they mean depends on SplMode: a single
        /// time, start-end ranges, or cut points.
        /// </summary>
        private string[] splitTimes;
        /// <summary>
        /// Split size in the unit passed to MP4Box -splits, kept as SplitSize times 1000.
        /// </summary>
        private int splitSize;
        private MainForm mf;
        /// <summary>
        /// Used only by GenerateCmdlnsSplit to report parse failures in both the log and the status
        /// line.
        /// </summary>
        private MessageLog log;

        /// <summary>
        /// Requires a non-null FileInfos. With null, nothing is copied, so Ts and splitTimes stay
        /// null, and the Ts-based generators and the SplitTimes getter throw
        /// NullReferenceException.
        /// </summary>
        public DestFileSettings(FileInfos fi)
        {
            // The main form instance is captured once here. Tool paths and the temp folder are
            // read through it later, when a generator runs.
            this.mf = MainForm.Mf;
            this.log = this.mf.Log;
            if (fi != null)
            {
                this.File = fi.File;
                this.FileName = fi.FileName;
                this.FileNameWithoutExtension = fi.FileNameWithoutExtension;
                this.Directory = fi.Directory;
                // The output location starts as the source file's directory; callers may replace
                // it before generating jobs.
                this.SavePath = fi.Directory;
                this.Extension = fi.Extension;
                this.Shortinfo = fi.Shortinfo;
                this.FullShortinfo = fi.FullShortinfo;
                this.IsSupportedMp4box = fi.IsSupportedMp4box;
                this.IsSupportedLsmash = fi.IsSupportedLsmash;
                this.CountTracks = fi.CountTracks;
                this.NeedsExtraction = fi.NeedsExtraction;
                this.Size = fi.Size;
                this.Duration = fi.Duration;
                // An empty string leaves splitTimes as a one-element array holding an empty
                // string, so the getter works before any split times are entered.
                this.SplitTimes = "";
                // Size-based splitting is the default mode.
                this.SplMode = SplitMode.Size;
                this.Chaps = fi.Chaps;
                this.TTitle = fi.TTitle;
                this.TAlbum = fi.TAlbum;
                this.TAlbumArtist = fi.TAlbumArtist;
                this.TTrackPosition = fi.TTrackPosition;
                this.TTrackTotal = fi.TTrackTotal;
                this.TDiskPosition = fi.TDiskPosition;
                this.TDiskTotal = fi.TDiskTotal;
                this.TGroup = fi.TGroup;
                this.TCompilation = fi.TCompilation;
                this.TArtist = fi.TArtist;
                this.TWriter = fi.TWriter;
                this.TGenre = fi.TGenre;
                this.TDate = fi.TDate;
                this.TTool = fi.TTool;
                this.TTempo = fi.TTempo;
                this.TComment = fi.TComment;
                this.TComposer = fi.TComposer;
                this.TTrack = fi.TTrack;
                // Ts gets new Track objects, each field assigned from fi.Tr. Per-output edits on
                // Ts, such as extractMode, savePath, lang or title, therefore leave the source's
                // Track objects unchanged.
                this.Ts = new List<Track>();
                for (int i = 0; i < fi.Tr.Count; i++)
                {
                    this.Ts.Add(new Track());
                    this.Ts[i].file = fi.Tr[i].file;
                    this.Ts[i].fileName = fi.Tr[i].fileName;
                    this.Ts[i].fileExtension = fi.Tr[i].fileExtension;
                    this.Ts[i].fileNameWithoutExtension = fi.Tr[i].fileNameWithoutExtension;
                    this.Ts[i].fileDirectory = fi.Tr[i].fileDirectory;
                    this.Ts[i].savePath = fi.Tr[i].savePath;
                    this.Ts[i].extractMode = fi.Tr[i].extractMode;
                    this.Ts[i].shortInfo = fi.Tr[i].shortInfo;
                    this.Ts[i].id = fi.Tr[i].id;
                    this.Ts[i].format = fi.Tr[i].format;
                    this.Ts[i].formatProfile = fi.Tr[i].formatProfile;
                    this.Ts[i].formatExtensionGen = fi.Tr[i].formatExtensionGen;
                    this.Ts[i].formatExtensionMkvex = fi.Tr[i].formatExtensionMkvex;
                    this.Ts[i].formatExtensionFlvex = fi.Tr[i].formatExtensionFlvex;
                    this.Ts[i].formatExtensionTsmux = fi.Tr[i].formatExtensionTsmux;
                    this.Ts[i].formatCompression = fi.Tr[i].formatCompression;
                    this.Ts[i].formatVersion = fi.Tr[i].formatVersion;
                    this.Ts[i].codecId = fi.Tr[i].codecId;
                    this.Ts[i].width = fi.Tr[i].width;
                    this.Ts[i].height = fi.Tr[i].height;
                    this.Ts[i].duration = fi.Tr[i].duration;
                    this.Ts[i].bitrate = fi.Tr[i].bitrate;
                    this.Ts[i].bitrateMode = fi.Tr[i].bitrateMode;
                    this.Ts[i].bitrateNominal = fi.Tr[i].bitrateNominal;
                    this.Ts[i].par = fi.Tr[i].par;
                    this.Ts[i].dar = fi.Tr[i].dar;
                    this.Ts[i].fps = fi.Tr[i].fps;
                    this.Ts[i].fpsString = fi.Tr[i].fpsString;
                    this.Ts[i].fpsMode = fi.Tr[i].fpsMode;
                    this.Ts[i].fpsNominal = fi.Tr[i].fpsNominal;
                    this.Ts[i].channels = fi.Tr[i].channels;
                    this.Ts[i].samplingRate = fi.Tr[i].samplingRate;
                    this.Ts[i].bitDepth = fi.Tr[i].bitDepth;
                    this.Ts[i].delay = fi.Tr[i].delay;
                    this.Ts[i].delayString = fi.Tr[i].delayString;
                    this.Ts[i].streamSize = fi.Tr[i].streamSize;
                    this.Ts[i].title = fi.Tr[i].title;
                    this.Ts[i].lang = fi.Tr[i].lang;
                    this.Ts[i].langString = fi.Tr[i].langString;
                    this.Ts[i].def = fi.Tr[i].def;
                    this.Ts[i].forced = fi.Tr[i].forced;
                    this.Ts[i].copyRight = fi.Tr[i].copyRight;
                    this.Ts[i].isSingleFile = fi.Tr[i].isSingleFile;
                    this.Ts[i].extractForMp4box = fi.Tr[i].extractForMp4box;
                    this.Ts[i].extractForLsmash = fi.Tr[i].extractForLsmash;
                    this.Ts[i].he_aac = fi.Tr[i].he_aac;
                    this.Ts[i].qt_bvops = fi.Tr[i].qt_bvops;
                    this.Ts[i].isSupportedMp4box = fi.Tr[i].isSupportedMp4box;
                    this.Ts[i].isSupportedLsmash = fi.Tr[i].isSupportedLsmash;
                    this.Ts[i].overrideExt = fi.Tr[i].overrideExt;
                    this.Ts[i].canExtractRaw = fi.Tr[i].canExtractRaw;
                    this.Ts[i].canExtractAvi = fi.Tr[i].canExtractAvi;
                    this.Ts[i].canExtractSingle = fi.Tr[i].canExtractSingle;
                    this.Ts[i].canExtractSrt = fi.Tr[i].canExtractSrt;
                    this.Ts[i].canExtractTtxt = fi.Tr[i].canExtractTtxt;
                    this.Ts[i].isNotDetected = fi.Tr[i].isNotDetected;
                    this.Ts[i].canUseLsmashRemuxer = fi.Tr[i].canUseLsmashRemuxer;
                    this.Ts[i].countVisual = fi.Tr[i].countVisual;
                    this.Ts[i].streamType = fi.Tr[i].streamType;
                }
            }
        }

        public List<Job> GenerateCmdlinesMuxMp4box()
        {
            List<Job> jobs = new List<Job>();
            // Created first but appended last, after all demux jobs added inside the loop.
            Job job = new Job();
            // Each track contributes a clause starting with a space (-add or -chap) followed by
            // colon-separated options.
            string args = "";
            foreach (Track track in this.Ts)
            {
                if (track.streamType == StreamType.Video)
                {
                    if (track.extractForMp4box)
                    {
                        // The temp file of the demux job just added (jobs[jobs.Count - 1]) becomes
                        // the input instead of the source file.
                        jobs.Add(this.GenerateCmdlnDemuxTemp(track));
                        args += string.Format(" -add \"{0}\"", jobs[jobs.Count - 1].TempFile);
                    }
                    else
                    {
                        args += string.Format(" -add \"{0}\"", track.file);
                        // For these containers the stream is chosen by type with #video. Other
                        // files use #id when an id is known, and no selector otherwise.
                        if (track.fileExtension == ".avi" || track.fileExtension == ".mpg" || track.fileExtension == ".mpeg" || track.fileExtension == ".m2v" || track.fileExtension == ".ogg" || track.fileExtension == ".ogm" || track.fileExtension == ".ogv")
                        {
                            args += "#video";
                        }
                        else if (!string.IsNullOrEmpty(track.id))
                        {
                            args += string.Format("#{0}", track.id);
                        }
                    }
                    if (!string.IsNullOrEmpty(track.lang))
                    {
                        args += string.Format(":lang={0}", track.lang);
                    }
                    // The name option is always written, as name="" when the title is null. Double
                    // quotes in a title become apostrophes so they cannot end the quoted value.
                    args += string.Format(":name=\"{0}\"", (track.title == null) ? null : track.title.Replace('"', '\''));
                    // An empty delay or a delay of "0" adds nothing.
                    if (!string.IsNullOrEmpty(track.delay) && (track.delay != "0"))
                    {
                        args += string.Format(":delay={0}", track.delay);
                    }
                    // Pixel aspect ratios written with a decimal point are left out; only forms
                    // without a dot are passed.
                    if (!string.IsNullOrEmpty(track.par) && !track.par.Contains("."))
                    {
                        args += string.Format(":par={0}", track.par);
                    }
                    if (!string.IsNullOrEmpty(track.fps))
                    {
                        args += string.Format(":fps={0}", track.fps);
                    }
                    if (!string.IsNullOrEmpty(track.overrideExt))
                    {
                        args += string.Format(":ext={0}", track.overrideExt);
                    }
                    // Every stream-type branch ends with continue, so a track is handled by
                    // exactly one branch.
                    continue;
                }
                if (track.streamType == StreamType.Audio)
                {
                    if (track.extractForMp4box)
                    {
                        jobs.Add(this.GenerateCmdlnDemuxTemp(track));
                        args += string.Format(" -add \"{0}\"", jobs[jobs.Count - 1].TempFile);
                    }
                    else
                    {
                        args += string.Format(" -add \"{0}\"", track.file);
                        // Audio uses the same container list but selects with #audio.
                        if (track.fileExtension == ".avi" || track.fileExtension == ".mpg" || track.fileExtension == ".mpeg" || track.fileExtension == ".m2v" || track.fileExtension == ".ogg" || track.fileExtension == ".ogm" || track.fileExtension == ".ogv")
                        {
                            args += "#audio";
                        }
                        else if (!string.IsNullOrEmpty(track.id))
                        {
                            args += string.Format("#{0}", track.id);
                        }
                    }
                    if (!string.IsNullOrEmpty(track.lang))
                    {
                        args += string.Format(":lang={0}", track.lang);
                    }
                    args += string.Format(":name=\"{0}\"", (track.title == null) ? null : track.title.Replace('"', '\''));
                    if (!string.IsNullOrEmpty(track.delay) && (track.delay != "0"))
                    {
                        args += string.Format(":delay={0}", track.delay);
                    }
                    // Tracks flagged he_aac get the :sbr option.
                    if (track.he_aac)
                    {
                        args += ":sbr";
                    }
                    if (!string.IsNullOrEmpty(track.overrideExt))
                    {
                        args += string.Format(":ext={0}", track.overrideExt);
                    }
                    continue;
                }
                if (track.streamType == StreamType.Text)
                {
                    if (track.extractForMp4box)
                    {
                        jobs.Add(this.GenerateCmdlnDemuxTemp(track));
                        args += string.Format(" -add \"{0}\"", jobs[jobs.Count - 1].TempFile);
                    }
                    else
                    {
                        args += string.Format(" -add \"{0}\"", track.file);
                        // Text tracks select by id when one is given; there is no
                        // container-specific selector for them.
                        if (!string.IsNullOrEmpty(track.id))
                        {
                            args += string.Format("#{0}", track.id);
                        }
                    }
                    if (!string.IsNullOrEmpty(track.lang))
                    {
                        args += string.Format(":lang={0}", track.lang);
                    }
                    args += string.Format(":name=\"{0}\"", (track.title == null) ? null : track.title.Replace('"', '\''));
                    if (!string.IsNullOrEmpty(track.delay) && (track.delay != "0"))
                    {
                        args += string.Format(":delay={0}", track.delay);
                    }
                    continue;
                }
                // Track types other than video, audio, text and menu are skipped.
                if (track.streamType != StreamType.Menu)
                {
                    continue;
                }
                // A chapter track that is a file of its own is passed directly to -chap.
                if (track.isSingleFile)
                {
                    args += string.Format(" -chap \"{0}\"", track.file);
                    continue;
                }
                // A menu track that is neither a single file nor marked extractForMp4box adds
                // nothing to the command.
                if (track.extractForMp4box)
                {
                    jobs.Add(this.GenerateCmdlnDemuxTemp(track));
                    args += string.Format(" -chap \"{0}\"", jobs[jobs.Count - 1].TempFile);
                }
            }
            // CodecId picks the brand. The value ipod selects the -ipod switch; any other
            // non-empty value is passed as -brand.
            if (this.CodecId == "ipod")
            {
                args += " -ipod";
            }
            else if (!string.IsNullOrEmpty(this.CodecId))
            {
                args += string.Format(" -brand \"{0}\"", this.CodecId);
            }
            if (!string.IsNullOrWhiteSpace(this.CopyRight))
            {
                args += string.Format(" -cprt \"{0}\"", this.CopyRight.Replace('"', '\''));
            }
            // CmdOptions is appended verbatim, after the tracks and before the tags.
            if (!string.IsNullOrWhiteSpace(this.CmdOptions))
            {
                args += " " + this.CmdOptions;
            }
            if (!string.IsNullOrWhiteSpace(this.TagsCmndlnMp4box))
            {
                // Leading colons are stripped from the tag string before it is quoted for -itags.
                args += string.Format(" -itags \"{0}\"", this.TagsCmndlnMp4box.TrimStart(':'));
            }
            // -new closes the arguments. The output path is not in them; it travels in Target as
            // SavePath.
            args += " -new";
            job.Tool = this.mf.PathMp4box;
            job.Target = this.SavePath;
            job.Arguments = args;
            jobs.Add(job);
            return jobs;
        }

        /// <summary>
        /// Builds one job that extracts track t into the temp folder and records the resulting path
        /// in TempFile, which callers splice into their mux arguments. The tool and argument form
        /// depend on the source extension. Most branches use a random file name with the track's
        /// format extension, so temp files of different tracks get distinct names. An unlisted
        /// extension returns a job with only Target set, leaving Tool, Arguments and TempFile
        /// unset.
        /// </summary>
        private Job GenerateCmdlnDemuxTemp(Track t)
        {
            Job.SubTask writeMeta = null;
            Job job = new Job();
            job.Target = this.SavePath;
            switch (t.fileExtension)
            {
                case ".mp4":
                case ".m4a":
                case ".3gp":
                case ".3g2":
                case ".mov":
                    job.Tool = this.mf.PathMp4box;
                    // Path.GetRandomFileName returns a name with its own extension, which
                    // ChangeExtension replaces with the generic format extension.
                    job.TempFile = Path.Combine(this.mf.PathTempMp4tool, Path.GetFileName(Path.ChangeExtension(Path.GetRandomFileName(), t.formatExtensionGen)));
                    if (t.streamType == StreamType.Menu)
                    {
                        // Chapters are dumped with -dump-chap; all other streams are extracted raw
                        // by track id.
                        job.Arguments = string.Format(" -dump-chap \"{0}\" -out \"{1}\"", t.file, job.TempFile);
                    }
                    else
                    {
                        job.Arguments = string.Format(" -raw {0} \"{1}\" -out \"{2}\"", t.id, t.file, job.TempFile);
                    }
                    return job;

                case ".avi":
                    job.Tool = this.mf.PathMp4box;
                    job.TempFile = Path.Combine(this.mf.PathTempMp4tool, Path.GetFileName(Path.ChangeExtension(Path.GetRandomFileName(), t.formatExtensionGen)));
                    // With no track id, the stream type's name in lower case (for example video or
                    // audio) chooses the AVI stream.
                    job.Arguments = string.Format(" -aviraw {0} \"{1}\" -out \"{2}\"", t.streamType.ToString().ToLower(), t.file, job.TempFile);
                    return job;

                case ".mkv":
                case ".mka":
                case ".webm":
                    job.Tool = this.mf.PathMkvextract;
                    // mkvextract output gets the Matroska-specific extension formatExtensionMkvex.
                    job.TempFile = Path.Combine(this.mf.PathTempMp4tool, Path.GetFileName(Path.ChangeExtension(Path.GetRandomFileName(), t.formatExtensionMkvex)));
                    if (t.streamType == StreamType.Menu)
                    {
                        job.Arguments = string.Format(" chapters \"{0}\" -s --redirect-output \"{1}\"", t.file, job.TempFile);
                        return job;
                    }
                    if (t.format != "VC-1")
                    {
                        // The stored id is one higher than the number passed to mkvextract, so id
                        // "2" yields 1:. int.Parse throws on a non-numeric id.
                        job.Arguments = string.Format(" tracks \"{0}\" {1}:\"{2}\"", t.file, int.Parse(t.id) - 1, job.TempFile);
                        return job;
                    }
                    // VC-1 is extracted with --raw, so a new temp name with the generic extension
                    // replaces the one made above.
                    job.TempFile = Path.Combine(this.mf.PathTempMp4tool, Path.GetFileName(Path.ChangeExtension(Path.GetRandomFileName(), t.formatExtensionGen)));
                    job.Arguments = string.Format(" tracks --raw \"{0}\" {1}:\"{2}\"", t.file, int.Parse(t.id) - 1, job.TempFile);
                    return job;

                case ".flv":
                    job.Tool = this.mf.PathFlvextract;
                    // -v extracts video; every other stream type gets -a.
                    job.Arguments = " " + ((t.streamType == StreamType.Video) ? "-v" : "-a");
                    // flvextract names its output after the source, so TempFile is predicted as
                    // the source name with formatExtensionFlvex inside the temp folder, not as a
                    // random name.
                    job.TempFile = Path.Combine(this.mf.PathTempMp4tool, Path.GetFileName(Path.ChangeExtension(t.file, t.formatExtensionFlvex)));
                    // -d points at the temp folder, given without a trailing backslash.
                    job.Arguments += string.Format(" -o -d \"{0}\" \"{1}\"", this.mf.PathTempMp4tool.TrimEnd('\\'), t.file);
                    return job;

                case ".ts":
                case ".mts":
                case ".m2t":
                case ".m2ts":
                    {
                        job.Tool = this.mf.PathTsMuxer;
                        // The TS muxer reads a generated meta file; its random .meta path is
                        // stored in PTaskTempFile.
                        job.PTaskTempFile = Path.Combine(this.mf.PathTempMp4tool, Path.GetFileName(Path.ChangeExtension(Path.GetRandomFileName(), ".meta")));
                        if (writeMeta == null)
                        {
                            // The meta file does not exist until this delegate, attached as
                            // PrecedingTask, is invoked. It reads PTaskTempFile and t at that
                            // moment.
                            writeMeta = delegate
                            {
                                StreamWriter writer = new StreamWriter(job.PTaskTempFile, false, Encoding.ASCII);
                                // The first line holds the muxer options including --demux. The
                                // second names the codec id, source file and track number.
                                writer.WriteLine("MUXOPT --no-pcr-on-video-pid --new-audio-pes --demux --vbr --vbv-len=500");
                                writer.WriteLine(string.Format("{0}, \"{1}\", track={2}", t.codecId, t.file, t.id));
                                writer.Close();
                            };
                        }
                        job.PrecedingTask = writeMeta;
                        // The expected output name is the source name cut at its first dot, plus
                        // .track_<id> and the TS muxer extension. For example, movie.part1 with id
                        // 4 and extension .264 gives movie.track_4.264 in the temp folder.
                        string destFile = Path.Combine(this.mf.PathTempMp4tool, t.fileNameWithoutExtension.Contains(".") ? (t.fileNameWithoutExtension.Remove(t.fileNameWithoutExtension.IndexOf('.'), t.fileNameWithoutExtension.Length - t.fileNameWithoutExtension.IndexOf('.')) + ".track_" + t.id + t.formatExtensionTsmux) : (t.fileNameWithoutExtension + ".track_" + t.id + t.formatExtensionTsmux));
                        // TempFile uses the generic extension instead, and FollowingTask renames
                        // the tool's output to it.
                        job.TempFile = Path.ChangeExtension(destFile, t.formatExtensionGen);
                        job.Arguments = string.Format(" \"{0}\" \"{1}\"", job.PTaskTempFile, this.mf.PathTempMp4tool.TrimEnd('\\'));
                        job.FollowingTask = delegate
                        {
                            try
                            {
                                // Any exception from the move is swallowed, and the job still
                                // reports TempFile.
                                System.IO.File.Move(destFile, job.TempFile);
                            }
                            catch
                            {
                            }
                        };
                        return job;
                    }
            }
            // Reached only for extensions not listed above.
            return job;
        }

        /// <summary>
        /// Builds one stand-alone extraction job per track in Ts, in order, writing into each
        /// track's own savePath. The tool and output name are chosen by the source extension and,
        /// for MP4-family and subtitle sources, by the track's extractMode. Unlike
        /// GenerateCmdlnDemuxTemp, Target holds the final output path, and names come from the
        /// source name and track id. A track whose case does not match still adds a default Job.
        /// </summary>
        public List<Job> GenerateCmdlnsDemux()
        {
            List<Job> jobs = new List<Job>();
            foreach (Track track in this.Ts)
            {
                // job is declared per iteration, so each writeMeta delegate captures its own job
                // and track.
                Job job = new Job();
                Job.SubTask writeMeta = null;
                switch (track.fileExtension)
                {
                    case ".mp4":
                    case ".m4a":
                    case ".3gp":
                    case ".mov":
                        job.Tool = this.mf.PathMp4box;
                        // Raw mode extracts by id, except that a menu track dumps chapters
                        // instead.
                        if (track.extractMode == ExtractMode.Raw)
                        {
                            if (track.streamType != StreamType.Menu)
                            {
                                job.Target = Path.Combine(track.savePath, track.fileNameWithoutExtension + "_track" + track.id + track.formatExtensionGen);
                                job.Arguments = string.Format(" -raw {0} \"{1}\" -out \"{2}\"", track.id, track.file, job.Target);
                            }
                            else
                            {
                                job.Target = Path.Combine(track.savePath, track.fileNameWithoutExtension + "_chapters" + track.formatExtensionGen);
                                job.Arguments = string.Format(" -dump-chap \"{0}\" -out \"{1}\"", track.file, job.Target);
                            }
                        }
                        else if (track.extractMode == ExtractMode.Avi)
                        {
                            job.Target = Path.Combine(track.savePath, track.fileNameWithoutExtension + "_track" + track.id + ".avi");
                            // In Avi mode TempFile is the target path without .avi.
                            job.TempFile = Path.Combine(track.savePath, track.fileNameWithoutExtension + "_track" + track.id);
                            job.Arguments = string.Format(" -avi {0} \"{1}\" -out \"{2}\"", track.id, track.file, job.Target);
                        }
                        else if (track.extractMode == ExtractMode.Single)
                        {
                            job.Target = Path.Combine(track.savePath, track.fileNameWithoutExtension + "_track" + track.id + ".mp4");
                            job.Arguments = string.Format(" -single {0} \"{1}\" -out \"{2}\"", track.id, track.file, job.Target);
                        }
                        else if (track.extractMode == ExtractMode.Srt)
                        {
                            // For Srt and Ttxt, MP4Box is told to write TempFile, whose name has
                            // no track id, while Target carries the id; the two paths differ.
                            job.Target = Path.Combine(track.savePath, string.Format("{0}_track_{1}_text.srt", track.fileNameWithoutExtension, track.id));
                            job.TempFile = Path.Combine(track.savePath, track.fileNameWithoutExtension + "_track.srt");
                            job.Arguments = string.Format(" -srt {0} \"{1}\" -out \"{2}\"", track.id, track.file, job.TempFile);
                        }
                        else if (track.extractMode == ExtractMode.Ttxt)
                        {
                            job.Target = Path.Combine(track.savePath, string.Format("{0}_track_{1}_text.ttxt", track.fileNameWithoutExtension, track.id));
                            job.TempFile = Path.Combine(track.savePath, track.fileNameWithoutExtension + "_track.ttxt");
                            job.Arguments = string.Format(" -ttxt {0} \"{1}\" -out \"{2}\"", track.id, track.file, job.TempFile);
                        }
                        break;

                    case ".avi":
                        job.Tool = this.mf.PathMp4box;
                        // An AVI source yields a file named after the source with the generic
                        // extension. Target and TempFile are the same path, and no track id
                        // appears in the name.
                        job.Target = Path.Combine(track.savePath, track.fileNameWithoutExtension + track.formatExtensionGen);
                        job.TempFile = job.Target;
                        job.Arguments = string.Format(" -aviraw {0} \"{1}\" -out \"{2}\"", track.streamType.ToString().ToLower(), track.file, job.TempFile);
                        break;

                    case ".mkv":
                    case ".mka":
                    case ".webm":
                        job.Tool = this.mf.PathMkvextract;
                        if (track.streamType == StreamType.Menu)
                        {
                            job.Target = Path.Combine(track.savePath, track.fileNameWithoutExtension + "_chapters" + track.formatExtensionGen);
                            job.Arguments = string.Format(" chapters \"{0}\" -s --redirect-output \"{1}\"", track.file, job.Target);
                        }
                        else if ((track.extractMode == ExtractMode.Raw) && ((track.format == "MPEG-4 Visual") || (track.format == "VC-1")))
                        {
                            job.Target = Path.Combine(track.savePath, track.fileNameWithoutExtension + "_track" + track.id + track.formatExtensionGen);
                            job.Arguments = string.Format(" tracks --raw \"{0}\" {1}:\"{2}\"", track.file, int.Parse(track.id) - 1, job.Target);
                        }
                        else
                        {
                            job.Target = Path.Combine(track.savePath, track.fileNameWithoutExtension + "_track" + track.id + track.formatExtensionMkvex);
                            job.Arguments = string.Format(" tracks \"{0}\" {1}:\"{2}\"", track.file, int.Parse(track.id) - 1, job.Target);
                        }
                        break;

                    case ".flv":
                        job.Tool = this.mf.PathFlvextract;
                        // Only video and audio FLV tracks get arguments; other stream types leave
                        // a job with just the tool set.
                        if (track.streamType == StreamType.Video)
                        {
                            job.Target = Path.Combine(track.savePath, Path.GetFileName(Path.ChangeExtension(track.file, track.formatExtensionFlvex)));
                            job.Arguments = string.Format(" -v -o -d \"{0}\" \"{1}\"", track.savePath.TrimEnd('\\'), track.file);
                        }
                        else if (track.streamType == StreamType.Audio)
                        {
                            job.Target = Path.Combine(track.savePath, Path.GetFileName(Path.ChangeExtension(track.file, track.formatExtensionFlvex)));
                            job.Arguments = string.Format(" -a -o -d \"{0}\" \"{1}\"", track.savePath.TrimEnd('\\'), track.file);
                        }
                        break;

                    case ".srt":
                    case ".ttxt":
                        job.Tool = this.mf.PathMp4box;
                        // Subtitle files are converted by MP4Box to SRT or TTXT according to
                        // extractMode, with _converted added to the name.
                        if (track.extractMode == ExtractMode.Srt)
                        {
                            job.Target = Path.Combine(track.savePath, track.fileNameWithoutExtension + "_converted.srt");
                            job.Arguments = string.Format(" -srt \"{0}\" -out \"{1}\"", track.file, job.Target);
                        }
                        else if (track.extractMode == ExtractMode.Ttxt)
                        {
                            job.Target = Path.Combine(track.savePath, track.fileNameWithoutExtension + "_converted.ttxt");
                            job.Arguments = string.Format(" -ttxt \"{0}\" -out \"{1}\"", track.file, job.Target);
                        }
                        break;

                    case ".ts":
                    case ".mts":
                    case ".m2t":
                    case ".m2ts":
                        {
                            job.Tool = this.mf.PathTsMuxer;
                            job.PTaskTempFile = Path.Combine(this.mf.PathTempMp4tool, Path.GetFileName(Path.ChangeExtension(Path.GetRandomFileName(), ".meta")));
                            if (writeMeta == null)
                            {
                                writeMeta = delegate
                                {
                                    StreamWriter writer = new StreamWriter(job.PTaskTempFile, false, Encoding.ASCII);
                                    writer.WriteLine("MUXOPT --no-pcr-on-video-pid --new-audio-pes --demux --vbr --vbv-len=500");
                                    writer.WriteLine(string.Format("{0}, \"{1}\", track={2}", track.codecId, track.file, track.id));
                                    writer.Close();
                                };
                            }
                            job.PrecedingTask = writeMeta;
                            // As in GenerateCmdlnDemuxTemp, the name is cut at its first dot. Here
                            // the file keeps the TS muxer extension and no rename follows.
                            if (track.fileNameWithoutExtension.Contains("."))
                            {
                                job.Target = Path.Combine(track.savePath, track.fileNameWithoutExtension.Remove(track.fileNameWithoutExtension.IndexOf('.'), track.fileNameWithoutExtension.Length - track.fileNameWithoutExtension.IndexOf('.')) + ".track_" + track.id + track.formatExtensionTsmux);
                            }
                            else
                            {
                                job.Target = Path.Combine(track.savePath, track.fileNameWithoutExtension + ".track_" + track.id + track.formatExtensionTsmux);
                            }
                            // The output folder is the track's savePath, passed as given.
                            job.Arguments = string.Format(" \"{0}\" \"{1}\"", job.PTaskTempFile, track.savePath);
                        }
                        break;
                }
                // Added whatever the case, so the result has exactly one job per track.
                jobs.Add(job);
            }
            return jobs;
        }

        /// <summary>
        /// Builds MP4Box split jobs for File according to SplMode, reading entries from splitTimes
        /// and chapter starts from Chaps. Time-based modes catch any exception, write its message
        /// to the log and status line, and return null. Chapter mode has no handler, so its errors
        /// propagate. A SplMode value not listed returns an empty list.
        /// </summary>
        public List<Job> GenerateCmdlnsSplit()
        {
            List<Job> jobs = new List<Job>();
            switch (this.SplMode)
            {
                case SplitMode.Size:
                    {
                        Job job = new Job();
                        job.Tool = this.mf.PathMp4box;
                        job.SplMode = this.SplMode;
                        job.Target = string.Format("{0} (Split {1} MB parts)", this.File, this.SplitSize);
                        job.Arguments = string.Format(" -splits {0} \"{1}\"", this.splitSize, this.File);
                        jobs.Add(job);
                        break;
                    }
                case SplitMode.TimeIndex:
                    try
                    {
                        Job job = new Job();
                        job.Tool = this.mf.PathMp4box;
                        job.SplMode = this.SplMode;
                        // TimeIndex uses only the first entry. An entry of 90 is labelled 90s and
                        // passed as -split 90; 00:10:00 keeps its form in the label and becomes
                        // -split 600.
                        job.Target = string.Format("{0} (Split {1} parts)", this.File, this.splitTimes[0].Contains(":") ? this.splitTimes[0] : (this.splitTimes[0] + "s"));
                        job.Arguments = string.Format(" -split {0} \"{1}\"", this.GetSeconds(this.splitTimes[0]), this.File);
                        jobs.Add(job);
                    }
                    catch (Exception ex)
                    {
                        this.log.WriteLog(ex.Message + "  Please check your parameters.", false);
                        this.log.WriteStatus(ex.Message + "  Please check your parameters.");
                        return null;
                    }
                    break;

                case SplitMode.TimeSpan:
                    try
                    {
                        foreach (string span in this.splitTimes)
                        {
                            Job job = new Job();
                            job.Tool = this.mf.PathMp4box;
                            job.SplMode = this.SplMode;
                            // Each entry is a start-end range: "10-20" gives -splitx 10:20 and the
                            // output <name>_10s-20s<ext> in SavePath. A missing end makes range[1]
                            // throw IndexOutOfRangeException, which leads to a null result. Parts
                            // after a second dash are ignored.
                            string[] range = span.Split('-');
                            job.Target = Path.Combine(this.SavePath, string.Format("{0}_{1}s-{2}s{3}", this.FileNameWithoutExtension, this.GetSeconds(range[0]), this.GetSeconds(range[1]), this.Extension));
                            job.Arguments = string.Format(" -splitx {0}:{1} \"{2}\" -out \"{3}\"", this.GetSeconds(range[0]), this.GetSeconds(range[1]), this.File, job.Target);
                            jobs.Add(job);
                        }
                    }
                    catch (Exception ex)
                    {
                        this.log.WriteLog(ex.Message + "  Please check your parameters.", false);
                        this.log.WriteStatus(ex.Message + "  Please check your parameters.");
                        return null;
                    }
                    break;

                case SplitMode.TimeStamps:
                {
                    // Each stamp ends one segment and starts the next, beginning from 0.
                    string startTime = "0";
                    try
                    {
                        foreach (string stamp in this.splitTimes)
                        {
                            Job job = new Job();
                            job.Tool = this.mf.PathMp4box;
                            job.SplMode = this.SplMode;
                            job.Target = Path.Combine(this.SavePath, string.Format("{0}_{1}s-{2}s{3}", this.FileNameWithoutExtension, this.GetSeconds(startTime), this.GetSeconds(stamp), this.Extension));
                            job.Arguments = string.Format(" -splitx {0}:{1} \"{2}\" -out \"{3}\"", this.GetSeconds(startTime), this.GetSeconds(stamp), this.File, job.Target);
                            // The current stamp becomes the start of the next segment.
                            startTime = stamp;
                            jobs.Add(job);
                        }
                        // A final job runs from the last stamp to Duration. Stamps 30,90 with
                        // Duration 120 give 0:30, 30:90 and 90:120, three jobs in all.
                        Job lastJob = new Job();
                        lastJob.Tool = this.mf.PathMp4box;
                        lastJob.SplMode = this.SplMode;
                        lastJob.Target = Path.Combine(this.SavePath, string.Format("{0}_{1}s-{2}s{3}", this.FileNameWithoutExtension, this.GetSeconds(startTime), this.GetSeconds(this.Duration), this.Extension));
                        lastJob.Arguments = string.Format(" -splitx {0}:{1} \"{2}\" -out \"{3}\"", this.GetSeconds(startTime), this.GetSeconds(this.Duration), this.File, lastJob.Target);
                        jobs.Add(lastJob);
                    }
                    catch (Exception ex)
                    {
                        this.log.WriteLog(ex.Message + "  Please check your parameters.", false);
                        this.log.WriteStatus(ex.Message + "  Please check your parameters.");
                        return null;
                    }
                    break;
                }
                case SplitMode.Chapter:
                    // Index 0 means every chapter. Each runs from its start, Chaps[i][1], to the
                    // next chapter's start, and the last runs to Duration; an empty Chaps yields
                    // no jobs.
                    if (this.SelectedChapterIndex == 0)
                    {
                        for (int i = 0; i < this.Chaps.Length; i++)
                        {
                            Job job = new Job();
                            job.Tool = this.mf.PathMp4box;
                            job.SplMode = this.SplMode;
                            job.Target = Path.Combine(this.SavePath, string.Format("{0}_{1}s-{2}s{3}", this.FileNameWithoutExtension, this.GetSeconds(this.Chaps[i][1]), (i == (this.Chaps.Length - 1)) ? this.GetSeconds(this.Duration) : this.GetSeconds(this.Chaps[i + 1][1]), this.Extension));
                            job.Arguments = string.Format(" -splitx {0}:{1} \"{2}\" -out \"{3}\"", this.GetSeconds(this.Chaps[i][1]), (i == (this.Chaps.Length - 1)) ? this.GetSeconds(this.Duration) : this.GetSeconds(this.Chaps[i + 1][1]), this.File, job.Target);
                            jobs.Add(job);
                        }
                    }
                    else
                    {
                        // A non-zero index is one-based. With three chapters, index 2 runs from
                        // Chaps[1][1] to Chaps[2][1], and index 3 runs from Chaps[2][1] to
                        // Duration.
                        Job job = new Job();
                        job.Tool = this.mf.PathMp4box;
                        job.SplMode = this.SplMode;
                        job.Target = Path.Combine(this.SavePath, string.Format("{0}_{1}s-{2}s{3}", this.FileNameWithoutExtension, this.GetSeconds(this.Chaps[this.SelectedChapterIndex - 1][1]), (this.SelectedChapterIndex == this.Chaps.Length) ? this.GetSeconds(this.Duration) : this.GetSeconds(this.Chaps[this.SelectedChapterIndex][1]), this.Extension));
                        job.Arguments = string.Format(" -splitx {0}:{1} \"{2}\" -out \"{3}\"", this.GetSeconds(this.Chaps[this.SelectedChapterIndex - 1][1]), (this.SelectedChapterIndex == this.Chaps.Length) ? this.GetSeconds(this.Duration) : this.GetSeconds(this.Chaps[this.SelectedChapterIndex][1]), this.File, job.Target);
                        jobs.Add(job);
                    }
                    break;
            }
            return jobs;
        }

        /// <summary>
        /// Converts a time entry into the seconds text passed to MP4Box. Any '-' throws, which also
        /// rejects negative numbers. An entry without ':' is returned trimmed but unchecked, so
        /// 12.5 stays 12.5. An entry with ':' goes through TimeSpan.Parse, which reads hours first:
        /// 00:01:30 gives 90, but 1:30 gives 5400. The result is written with invariant culture,
        /// and a null entry throws NullReferenceException.
        /// </summary>
        private string GetSeconds(string timeIndex)
        {
            if (timeIndex.Contains("-"))
            {
                throw new Exception("Syntax error in time index parameter.");
            }
            if (!timeIndex.Contains(":"))
            {
                return timeIndex.Trim().ToString(CultureInfo.InvariantCulture);
            }
            return TimeSpan.Parse(timeIndex).TotalSeconds.ToString(CultureInfo.InvariantCulture).Trim();
        }

        /// <summary>
        /// Builds a single MP4Box job that appends each given file with -cat in array order and
        /// ends with -new, targeting SavePath. An empty array yields just -new. Arguments starts
        /// unset, and string += treats it as empty.
        /// </summary>
        public List<Job> GenerateCmdlnsCat(string[] files)
        {
            Job job = new Job();
            List<Job> jobs = new List<Job>();
            job.Target = this.SavePath;
            job.Tool = this.mf.PathMp4box;
            foreach (string file in files)
            {
                job.Arguments += string.Format(" -cat \"{0}\"", file);
            }
            job.Arguments += " -new";
            jobs.Add(job);
            return jobs;
        }

        public List<Job> GenerateCmdlnsMuxLsmash(bool allowRemuxer)
        {
            List<Job> jobs = new List<Job>();
            Job job = new Job();
            string args = string.Empty;
            // A single video or audio track without canUseLsmashRemuxer forces the muxer path for
            // all tracks; text and menu tracks do not affect the choice.
            bool remuxable = true;
            if (!string.IsNullOrWhiteSpace(this.CmdOptions))
            {
                args += " " + this.CmdOptions;
            }
            foreach (Track track in this.Ts)
            {
                if (((track.streamType == StreamType.Video) || (track.streamType == StreamType.Audio)) && !track.canUseLsmashRemuxer)
                {
                    remuxable = false;
                }
            }
            if (remuxable && allowRemuxer)
            {
                // path holds the file of the input currently being extended, and usedIds holds the
                // track ids taken from it. Both reset when the run of tracks from that file ends.
                string path = string.Empty;
                List<int> usedIds = new List<int>();
                for (int i = 0; i < this.Ts.Count; i++)
                {
                    if (this.Ts[i].streamType == StreamType.Menu)
                    {
                        if (this.Ts[i].extractForLsmash)
                        {
                            jobs.Add(this.GenerateCmdlnDemuxTemp(this.Ts[i]));
                            args += string.Format(" --chapter \"{0}\"", jobs[jobs.Count - 1].TempFile);
                        }
                        else
                        {
                            args += string.Format(" --chapter \"{0}\"", this.Ts[i].file);
                        }
                    }
                    else
                    {
                        string options = string.Empty;
                        if (!string.IsNullOrEmpty(this.Ts[i].lang))
                        {
                            options += string.Format("language={0},", this.Ts[i].lang);
                        }
                        if (!string.IsNullOrEmpty(this.Ts[i].title))
                        {
                            // Commas, colons and double quotes in titles are replaced so they
                            // cannot break the comma-separated option list or the id:options form.
                            options += string.Format("handler=\"{0}\",", this.Ts[i].title.Replace(',', '.').Replace(':', '.').Replace('"', '\''));
                        }
                        if (!string.IsNullOrEmpty(this.Ts[i].delay) && (this.Ts[i].delay != "0"))
                        {
                            options += string.Format("seek={0},", this.Ts[i].delay);
                        }
                        // Removes the trailing comma left by the last option.
                        options = options.TrimEnd('?', ',');
                        // A track from the same file as the previous one appends ?id:options to
                        // that input instead of a new -i. With no options it adds nothing and only
                        // records its id, so it is not removed.
                        if (this.Ts[i].file == path)
                        {
                            if (!string.IsNullOrWhiteSpace(options))
                            {
                                args += string.Format("?{0}:{1}", this.Ts[i].id, options);
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace(options))
                        {
                            args += string.Format(" -i \"{0}\"?{1}:{2}", this.Ts[i].file, this.Ts[i].id, options);
                        }
                        else
                        {
                            args += string.Format(" -i \"{0}\"", this.Ts[i].file);
                        }
                        usedIds.Add(int.Parse(this.Ts[i].id));
                        // The next track's file decides whether the current input continues. A
                        // different file, or no next track (the list indexer throws
                        // ArgumentOutOfRangeException), leads to the catch block that closes the
                        // input.
                        try
                        {
                            if (this.Ts[i].file != this.Ts[i + 1].file)
                            {
                                throw new Exception();
                            }
                            path = this.Ts[i].file;
                        }
                        catch
                        {
                            // Closing appends ?j:remove for every id from 1 to countVisual not
                            // used. Example: a.mp4 with countVisual 3 and consecutive tracks 1
                            // (lang eng) and 2 gives -i "a.mp4"?1:language=eng?3:remove. Only
                            // adjacent tracks from one file share an input.
                            for (int j = 1; j <= this.Ts[i].countVisual; j++)
                            {
                                if (!usedIds.Contains(j))
                                {
                                    args += string.Format("?{0}:remove", j);
                                }
                            }
                            usedIds.Clear();
                            path = string.Empty;
                        }
                    }
                }
                job.Tool = this.mf.PathLsmashRemuxer;
            }
            else
            {
                // Muxer path: CodecId is passed as the file format, with no special case for ipod.
                if (!string.IsNullOrEmpty(this.CodecId))
                {
                    args += string.Format(" --file-format \"{0}\"", this.CodecId);
                }
                if (!string.IsNullOrWhiteSpace(this.CopyRight))
                {
                    args += string.Format(" --copyright-notice \"{0}\"", this.CopyRight.Replace('"', '\''));
                }
                // Appended as is, with no space added, so the value must start with its own
                // separator.
                if (!string.IsNullOrWhiteSpace(this.TagsCmndlnLsmash))
                {
                    args += this.TagsCmndlnLsmash;
                }
                foreach (Track track in this.Ts)
                {
                    if (track.streamType == StreamType.Menu)
                    {
                        if (track.extractForLsmash)
                        {
                            jobs.Add(this.GenerateCmdlnDemuxTemp(track));
                            args += string.Format(" --chapter \"{0}\"", jobs[jobs.Count - 1].TempFile);
                        }
                        else
                        {
                            args += string.Format(" --chapter \"{0}\"", track.file);
                        }
                    }
                    else
                    {
                        // Tracks are demuxed to temp files when marked extractForLsmash or when
                        // they are remuxer-capable.
                        if (track.extractForLsmash || track.canUseLsmashRemuxer)
                        {
                            jobs.Add(this.GenerateCmdlnDemuxTemp(track));
                            // Each input is followed by ? and comma-terminated options; sbr has no
                            // comma after it.
                            args += string.Format(" -i \"{0}\"?", jobs[jobs.Count - 1].TempFile);
                        }
                        else
                        {
                            args += string.Format(" -i \"{0}\"?", track.file);
                        }
                        if (!string.IsNullOrEmpty(track.lang))
                        {
                            args += string.Format("language={0},", track.lang);
                        }
                        if (!string.IsNullOrEmpty(track.title))
                        {
                            args += string.Format("handler=\"{0}\",", track.title.Replace(',', '.').Replace(':', '.').Replace('"', '\''));
                        }
                        if (!string.IsNullOrEmpty(track.delay) && (track.delay != "0"))
                        {
                            // Delay is passed here as encoder-delay, while the remuxer path uses
                            // seek.
                            args += string.Format("encoder-delay={0},", track.delay);
                        }
                        if (!string.IsNullOrEmpty(track.fps))
                        {
                            // Frame rate becomes a fraction over 1000, so fps 23.976 gives
                            // fps=23976/1000. float.Parse uses invariant culture and throws on a
                            // malformed value.
                            args += string.Format("fps={0:f0}/1000,", float.Parse(track.fps, CultureInfo.InvariantCulture) * 1000f);
                        }
                        if (track.he_aac)
                        {
                            args += "sbr";
                        }
                        // Trims the trailing comma, or the lone ? when the track had no options.
                        args = args.TrimEnd('?', ',');
                    }
                }
                job.Tool = this.mf.PathLsmashMuxer;
            }
            // -o ends the arguments; the output path travels in Target as SavePath.
            args += " -o";
            job.Target = this.SavePath;
            job.Arguments = args;
            jobs.Add(job);
            return jobs;
        }

        /// <summary>
        /// Output-side copies of the source tracks. Their order sets input order in every
        /// generator.
        /// </summary>
        public List<Track> Ts
        {
            get;
            set;
        }

        /// <summary>
        /// Not set by the constructor.
        /// </summary>
        public string FormatProfile
        {
            get;
            set;
        }

        /// <summary>
        /// Brand or file format for the output; the value ipod is special only in the MP4Box mux.
        /// </summary>
        public string CodecId
        {
            get;
            set;
        }

        /// <summary>
        /// Extra arguments passed verbatim: after the tracks for MP4Box, before them for L-SMASH.
        /// </summary>
        public string CmdOptions
        {
            get;
            set;
        }

        /// <summary>
        /// Target of mux and cat jobs, and the folder for TimeSpan, TimeStamps and Chapter split
        /// outputs; Size and TimeIndex jobs carry no output path.
        /// </summary>
        public string SavePath
        {
            get;
            set;
        }

        /// <summary>
        /// Double quotes become apostrophes when this is written into either tool's arguments.
        /// </summary>
        public string CopyRight
        {
            get;
            set;
        }

        public string Shortinfo
        {
            get;
            private set;
        }

        public string FullShortinfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Source file path, used as the input of every split job.
        /// </summary>
        public string File
        {
            get;
            private set;
        }

        public string FileName
        {
            get;
            private set;
        }

        public string FileNameWithoutExtension
        {
            get;
            private set;
        }

        public string Directory
        {
            get;
            private set;
        }

        /// <summary>
        /// Source extension, reused as the extension of split outputs.
        /// </summary>
        public string Extension
        {
            get;
            private set;
        }

        public string Size
        {
            get;
            private set;
        }

        /// <summary>
        /// Passed through GetSeconds to end the last split segment, so it must be plain seconds or
        /// a TimeSpan-parsable time.
        /// </summary>
        public string Duration
        {
            get;
            private set;
        }

        /// <summary>
        /// Copied from the source; the generators decide per track from the Track fields instead.
        /// </summary>
        public bool IsSupportedMp4box
        {
            get;
            private set;
        }

        public bool IsSupportedLsmash
        {
            get;
            private set;
        }

        public int CountTracks
        {
            get;
            private set;
        }

        public bool NeedsExtraction
        {
            get;
            private set;
        }

        /// <summary>
        /// Comma-joined view of splitTimes. Setting "10-20,30-40" stores two entries, and reading
        /// gives the same text back. Entries are not trimmed here, and a null value throws on
        /// Split.
        /// </summary>
        public string SplitTimes
        {
            get
            {
                string joined = "";
                foreach (string time in this.splitTimes)
                {
                    joined += time + ",";
                }
                return joined.TrimEnd(',');
            }
            set
            {
                this.splitTimes = value.Split(',');
            }
        }

        /// <summary>
        /// Size of each split part. Setting 700 stores 700000, and reading divides by 1000 with
        /// integer division.
        /// </summary>
        public int SplitSize
        {
            get
            {
                return (this.splitSize / 1000);
            }
            set
            {
                this.splitSize = value * 1000;
            }
        }

        /// <summary>
        /// Chooses the branch in GenerateCmdlnsSplit; the constructor sets Size.
        /// </summary>
        public SplitMode SplMode
        {
            get;
            set;
        }

        /// <summary>
        /// Chapter table from the source; element [1] of each row is read as that chapter's start
        /// time.
        /// </summary>
        public string[][] Chaps
        {
            get;
            private set;
        }

        /// <summary>
        /// 0 splits on every chapter; a value k from 1 to Chaps.Length selects chapter k alone.
        /// </summary>
        public int SelectedChapterIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Tag string for MP4Box -itags; leading colons are removed before use.
        /// </summary>
        public string TagsCmndlnMp4box
        {
            get;
            set;
        }

        /// <summary>
        /// Tag arguments appended raw to the L-SMASH muxer arguments; the remuxer path does not use
        /// them.
        /// </summary>
        public string TagsCmndlnLsmash
        {
            get;
            set;
        }

        /// <summary>
        /// Tag values copied from the source. The generators build tag arguments from
        /// TagsCmndlnMp4box and TagsCmndlnLsmash, not from these properties.
        /// </summary>
        public string TTitle
        {
            get;
            private set;
        }

        public string TAlbum
        {
            get;
            private set;
        }

        public string TAlbumArtist
        {
            get;
            private set;
        }

        public string TTrackPosition
        {
            get;
            private set;
        }

        public string TTrackTotal
        {
            get;
            private set;
        }

        public string TDiskPosition
        {
            get;
            private set;
        }

        public string TDiskTotal
        {
            get;
            private set;
        }

        public string TGroup
        {
            get;
            private set;
        }

        public string TCompilation
        {
            get;
            private set;
        }

        public string TArtist
        {
            get;
            private set;
        }

        public string TWriter
        {
            get;
            private set;
        }

        public string TGenre
        {
            get;
            private set;
        }

        public string TDate
        {
            get;
            private set;
        }

        public string TTool
        {
            get;
            private set;
        }

        public string TTempo
        {
            get;
            private set;
        }

        public string TComment
        {
            get;
            private set;
        }

        public string TComposer
        {
            get;
            private set;
        }

        /// <summary>
        /// Like the other tag values, copied from fi in the constructor and read-only outside this
        /// class.
        /// </summary>
        public string TTrack
        {
            get;
            private set;
        }
    }
}
