/*
 * Builds a description of one media or subtitle file for a chosen mode. The constructor splits the
 * path, then picks a per-mode extension table that does one of three things: builds the track list
 * by hand for plain text inputs, runs a MediaInfo scan, or marks the file as unsupported. The scan
 * reads general tags and stream counts, then appends tracks in a fixed order of video, audio, text
 * and menu. For each track it sets output extensions, codec IDs and which MP4Box and L-SMASH paths
 * apply, judged by container extension and stream format. In Split mode the chapter lines printed
 * by MP4Box are collected before the scan.
 */
using System.Collections.Generic;
using System.IO;

using MediaInfoLib;

namespace MP4.tool
{
    /// <summary>
    /// One instance per input path. All work happens in the constructor, so every property is final
    /// once it returns. Properties that the chosen branch never touches keep their default values.
    /// </summary>
    public class FileInfos // each file is processed individually
    {
        /// <summary>
        /// MediaInfo handle created anew in each GetMediaInfos call and closed at its end, so it is
        /// only usable while that method runs.
        /// </summary>
        private MediaInfo mi;
        /// <summary>
        /// Process wrapper that ParseMp4Chapter creates and runs for MP4Box; no other method here
        /// reads it.
        /// </summary>
        private Proc proc;
        /// <summary>
        /// Stream counts from the last MediaInfo scan. Besides sizing the loops, they fix the index
        /// offsets at which each kind of track sits in Tr.
        /// </summary>
        private int countAudio;
        private int countVideo;
        private int countText;
        private int countMenu;
        /// <summary>
        /// Extension hint copied into overrideExt of every scanned video, audio and text track. It
        /// is set only for raw HEVC and Ogg-family inputs in Mux mode and stays null otherwise.
        /// </summary>
        private string extOverride;
        /// <summary>
        /// Taken from the static MainForm.Mf in the constructor; this class uses it only to find
        /// the MP4Box executable path.
        /// </summary>
        private MainForm mf;
        /// <summary>
        /// One-line summary, which takes one of three forms: MediaInfo's format, duration and size
        /// for scanned files; a fixed label for hand-built text tracks; or the detection-failure
        /// message. It stays null for unsupported extensions.
        /// </summary>
        public string Shortinfo { get; private set; }
        /// <summary>
        /// Every scanned track's shortInfo, each followed by a newline, in the same order as Tr. It
        /// stays null when no track was scanned.
        /// </summary>
        public string FullShortinfo { get; private set; }
        /// <summary>
        /// Tracks in the order video, audio, text, menu. Indexes are list positions, and
        /// GetMediaInfos relies on that when it writes each new track through a computed index.
        /// </summary>
        public List<Track> Tr { get; private set; }
        public string File { get; private set; }
        public string Directory { get; private set; }
        public string FileName { get; private set; }
        public string FileNameWithoutExtension { get; private set; }
        /// <summary>
        /// Lower-cased and including the dot, e.g. "Movie.MKV" gives ".mkv", so every switch on it
        /// needs only lower-case labels.
        /// </summary>
        public string Extension { get; private set; }
        /// <summary>
        /// Size and Duration are MediaInfo's formatted strings and are only set when a scan ran.
        /// </summary>
        public string Size { get; private set; }
        public string Duration { get; private set; }
        /// <summary>
        /// Sum of the video, audio, text and menu counts, with menus counted as zero for transport
        /// streams. It stays zero when tracks were built by hand or no scan ran, and the
        /// placeholder track is not counted.
        /// </summary>
        public int CountTracks { get; private set; }
        public string FormatProfile { get; private set; }
        public string CodecId { get; private set; }
        /// <summary>
        /// Set only in Mux mode for Matroska, WebM, FLV and M2TS inputs. GetMediaInfos turns it
        /// into extractForMp4box on every scanned track.
        /// </summary>
        public bool NeedsExtraction { get; private set; }
        /// <summary>
        /// Starts true in the constructor and is cleared by the default branch of whichever mode
        /// table runs, when the extension is not listed. It describes the file as a whole, not
        /// individual tracks.
        /// </summary>
        public bool IsSupportedMp4box { get; private set; }
        public bool IsSupportedLsmash { get; private set; }
        /// <summary>
        /// Chapter lines from MP4Box's info output, each split on " - " into one row. Assigned only
        /// in Split mode; null in every other mode.
        /// </summary>
        public string[][] Chaps { get; private set; }

        /// <summary>
        /// Container-level tags read from MediaInfo's general stream in GetMediaInfos. They remain
        /// null for files that are not scanned.
        /// </summary>
        public string TTitle { get; private set; }
        public string TAlbum { get; private set; }
        public string TAlbumArtist { get; private set; }
        public string TTrackPosition { get; private set; }
        public string TTrackTotal { get; private set; }
        public string TDiskPosition { get; private set; }
        public string TDiskTotal { get; private set; }
        public string TGroup { get; private set; }
        public string TCompilation { get; private set; }
        public string TArtist { get; private set; }
        /// <summary>
        /// Filled from MediaInfo's Composer field.
        /// </summary>
        public string TWriter { get; private set; }
        public string TGenre { get; private set; }
        public string TDate { get; private set; }
        public string TTool { get; private set; }
        public string TTempo { get; private set; }
        public string TComment { get; private set; }
        public string TComposer { get; private set; }
        public string TTrack { get; private set; }

        /// <summary>
        /// Path parts are set before the mode dispatch because the per-mode methods and
        /// GetMediaInfos copy them into each track. A mode value outside the four cases matches
        /// nothing and leaves Tr empty.
        /// </summary>
        public FileInfos (string file, Mode mode)
        {
            mf = MainForm.Mf;
            File = file;
            FileName = Path.GetFileName(file);
            FileNameWithoutExtension = Path.GetFileNameWithoutExtension(file);
            Directory = Path.GetDirectoryName(file);
            Extension = Path.GetExtension(file).ToLower();
            // Defaults that the extension tables may override: extraction stays off unless a Mux
            // container sets it, and MP4Box support is assumed until an unlisted extension clears
            // it.
            NeedsExtraction = false;
            IsSupportedMp4box = true;

            // Created empty before any table runs, so GetMediaInfos can address each new track by
            // its computed index.
            Tr = new List<Track>();

            switch (mode)
            {
                case Mode.Mux:
                    GetExtensionMux(file);
                    break;
                case Mode.Demux:
                    GetExtensionDemux(file);
                    break;
                case Mode.Split:
                    GetExtensionSplit(file);
                    break;
                case Mode.Cat:
                    GetExtensionCat(file);
                    break;
            }
        }

        /// <summary>
        /// Decides how an input is read for muxing. Container and elementary-stream extensions go
        /// to the MediaInfo scan, while chapter and subtitle text files get one hand-built track
        /// without any scan. Anything else only clears IsSupportedMp4box and leaves Tr empty. The
        /// file parameter is not read; the Extension property drives the choice.
        /// </summary>
        private void GetExtensionMux(string file)
        {
            switch (Extension)
            {
                // Raw HEVC under alternative extensions: the scan runs as usual, but every track
                // then carries overrideExt "hevc".
                case ".265":
                case ".h265":
                case ".hvc":
                    extOverride = "hevc";
                    GetMediaInfos();
                    break;
                // Ogg video and Ogm inputs are scanned normally and tagged with overrideExt "ogg".
                case ".ogv":
                case ".ogm":
                    extOverride = "ogg";
                    GetMediaInfos();
                    break;
                // These extensions are scanned with no hint and no extraction flag.
                case ".mp2":
                case ".mp3":
                case ".mpa":
                case ".264":
                case ".h264":
                case ".hevc":
                case ".aac":
                case ".ac3":
                case ".dts":
                case ".vc1":
                case ".mp4":
                case ".m4a":
                case ".m4v":
                case ".3gp":
                case ".3g2":
                case ".avi":
                case ".mpg":
                case ".mpeg":
                case ".vob":
                case ".ts":
                case ".mts":
                case ".m1v":
                case ".m2v":
                case ".mpv":
                case ".mov":
                case ".ogg":
                    GetMediaInfos();
                    break;
                // Chapter text becomes a single Menu track that both MP4Box and L-SMASH accept.
                // Tr[0] is safe to use because the list is still empty at this point.
                case ".txt":
                case ".chap":
                    Tr.Add(new Track());
                    Tr[0].streamType = StreamType.Menu;
                    Tr[0].file = File;
                    Tr[0].fileExtension = Extension;
                    Tr[0].fileNameWithoutExtension = FileNameWithoutExtension;
                    Tr[0].fileDirectory = Directory;
                    Tr[0].shortInfo = "Chapter/TXT";
                    Tr[0].isSingleFile = true;
                    Tr[0].isSupportedMp4box = true;
                    Tr[0].isSupportedLsmash = true;
                    Shortinfo = "TextFile";
                    break;
                // SRT gets one Text track whose savePath is the file's own directory; L-SMASH
                // support is off for it, as for the other subtitle files below.
                case ".srt":
                    Tr.Add(new Track());
                    Tr[0].streamType = StreamType.Text;
                    Tr[0].file = File;
                    Tr[0].fileExtension = Extension;
                    Tr[0].fileNameWithoutExtension = FileNameWithoutExtension;
                    Tr[0].fileDirectory = Directory;
                    Tr[0].savePath = Directory;
                    Tr[0].shortInfo = "Subtitle/SRT";
                    Tr[0].isSingleFile = true;
                    Tr[0].isSupportedMp4box = true;
                    Tr[0].isSupportedLsmash = false;
                    Shortinfo = "TextFile";
                    break;
                // A VobSub input is represented by its .idx file as one Text track, supported by
                // MP4Box only.
                case ".idx":
                    Tr.Add(new Track());
                    Tr[0].streamType = StreamType.Text;
                    Tr[0].file = File;
                    Tr[0].fileExtension = Extension;
                    Tr[0].fileNameWithoutExtension = FileNameWithoutExtension;
                    Tr[0].fileDirectory = Directory;
                    Tr[0].shortInfo = "Subtitle/VobSub";
                    Tr[0].isSingleFile = true;
                    Tr[0].isSupportedMp4box = true;
                    Tr[0].isSupportedLsmash = false;
                    Shortinfo = "VobSub Index";
                    break;
                // A TTXT file becomes one Text track supported by MP4Box only.
                case ".ttxt":
                    Tr.Add(new Track());
                    Tr[0].streamType = StreamType.Text;
                    Tr[0].file = File;
                    Tr[0].fileExtension = Extension;
                    Tr[0].fileNameWithoutExtension = FileNameWithoutExtension;
                    Tr[0].fileDirectory = Directory;
                    Tr[0].shortInfo = "Subtitle/TimedText";
                    Tr[0].isSingleFile = true;
                    Tr[0].isSupportedMp4box = true;
                    Tr[0].isSupportedLsmash = false;
                    Shortinfo = "GPAC 3GPP Text Stream";
                    break;
                // These containers are scanned like the others, but NeedsExtraction makes every
                // scanned track request extraction before MP4Box muxing.
                case ".mkv":
                case ".mka":
                case ".webm":
                case ".flv":
                case ".m2ts":
                case ".m2t":
                    NeedsExtraction = true;
                    GetMediaInfos();
                    break;
                // An unlisted extension leaves Tr empty and Shortinfo null.
                default:
                    IsSupportedMp4box = false;
                    break;
            }
        }
        /// <summary>
        /// Every listed container is scanned. SRT and TTXT files instead get one hand-built Text
        /// track whose extractMode converts it to the other text format. Unlisted extensions only
        /// clear IsSupportedMp4box.
        /// </summary>
        private void GetExtensionDemux(string file)
        {
            switch (Extension)
            {
                case ".mp4":
                case ".m4a":
                case ".3gp":
                case ".3g2":
                case ".avi":
                case ".mov":
                case ".ts":
                case ".mts":
                case ".m2ts":
                case ".m2t":
                    GetMediaInfos();
                    break;
                // Matroska, WebM and FLV take the same scan path as the group above;
                // NeedsExtraction stays false in this mode.
                case ".mkv":
                case ".mka":
                case ".webm":
                case ".flv":
                    GetMediaInfos();
                    break;
                case ".srt":
                    Tr.Add(new Track());
                    Tr[0].streamType = StreamType.Text;
                    Tr[0].file = File;
                    Tr[0].fileExtension = Extension;
                    Tr[0].fileNameWithoutExtension = FileNameWithoutExtension;
                    Tr[0].fileDirectory = Directory;
                    Tr[0].savePath = Directory;
                    Tr[0].shortInfo = "Subtitle/SRT";
                    Tr[0].isSingleFile = true;
                    Tr[0].isSupportedMp4box = true;
                    // A standalone SRT is converted to TTXT, and canExtractTtxt enables that
                    // choice.
                    Tr[0].extractMode = ExtractMode.Ttxt;
                    Tr[0].canExtractTtxt = true;
                    Shortinfo = "TextFile";
                    break;
                case ".ttxt":
                    Tr.Add(new Track());
                    Tr[0].streamType = StreamType.Text;
                    Tr[0].file = File;
                    Tr[0].fileExtension = Extension;
                    Tr[0].fileNameWithoutExtension = FileNameWithoutExtension;
                    Tr[0].fileDirectory = Directory;
                    Tr[0].savePath = Directory;
                    Tr[0].shortInfo = "Subtitle/TimedText";
                    Tr[0].isSingleFile = true;
                    Tr[0].isSupportedMp4box = true;
                    // The reverse of the SRT case: a TTXT file is converted to SRT.
                    Tr[0].extractMode = ExtractMode.Srt;
                    Tr[0].canExtractSrt = true;
                    Shortinfo = "GPAC 3GPP Text Stream";
                    break;
                default:
                    IsSupportedMp4box = false;
                    break;
            }
        }
        /// <summary>
        /// Only MP4-family files can be split. The MP4Box chapter listing runs before the scan, and
        /// the two do not depend on each other, so Chaps is filled even when the scan finds no
        /// stream.
        /// </summary>
        private void GetExtensionSplit(string file)
        {
            switch (Extension)
            {
                case ".mp4":
                case ".m4a":
                case ".3gp":
                case ".3g2":
                case ".mov":
                    ParseMp4Chapter();
                    GetMediaInfos();
                    break;
                default:
                    IsSupportedMp4box = false;
                    break;
            }
        }
        /// <summary>
        /// Concatenation accepts the same MP4-family extensions as splitting but does not need
        /// chapter data.
        /// </summary>
        private void GetExtensionCat(string file)
        {
            switch (Extension)
            {
                case ".mp4":
                case ".m4a":
                case ".3gp":
                case ".3g2":
                case ".mov":
                    GetMediaInfos();
                    break;
                default:
                    IsSupportedMp4box = false;
                    break;
            }
        }
        /// <summary>
        /// Scans File with MediaInfo and appends one Track per stream. Positions are computed:
        /// video i sits at i, audio i at countVideo + i, text at countVideo + countAudio + i, and
        /// menus after that. For example, 1 video, 2 audio and 1 text stream occupy indexes 0, 1 to
        /// 2 and 3. This only works if Tr is empty on entry, which holds for every caller here.
        /// Each track's flags come from a container-extension switch followed by a format switch
        /// that may override it.
        /// </summary>
        private void GetMediaInfos()
        {
            mi = new MediaInfo();
            // The option is set before Open so that it applies to this scan.
            mi.Option("Internet", "No");
            mi.Open(File);

            // The template covers only the General section, so Inform returns one line of format,
            // duration and size joined by " -- ".
            mi.Option("Inform", "General;%Format% -- %Duration/String3% -- %FileSize/String%");
            Shortinfo = mi.Inform();

            // Single values from the first general stream, read with Get and independent of the
            // Inform template.
            Duration = mi.Get(StreamKind.General, 0, "Duration/String3");
            Size = mi.Get(StreamKind.General, 0, "FileSize/String");
            FormatProfile = mi.Get(StreamKind.General, 0, "Format_Profile");
            CodecId = mi.Get(StreamKind.General, 0, "CodecID");

            // Tag values come from the same general stream; a file without a given tag leaves that
            // property with whatever Get returns for a missing field.
            TTitle = mi.Get(StreamKind.General, 0, "Title");
            TAlbum = mi.Get(StreamKind.General, 0, "Album");
            TAlbumArtist = mi.Get(StreamKind.General, 0, "Album/Performer");
            TTrackPosition = mi.Get(StreamKind.General, 0, "Track/Position");
            TTrackTotal = mi.Get(StreamKind.General, 0, "Track/Position_Total");
            TDiskPosition = mi.Get(StreamKind.General, 0, "Part/Position");
            TDiskTotal = mi.Get(StreamKind.General, 0, "Part/Position_Total");
            TGroup = mi.Get(StreamKind.General, 0, "Grouping");
            TCompilation = mi.Get(StreamKind.General, 0, "Compilation");
            TArtist = mi.Get(StreamKind.General, 0, "Performer");
            TWriter = mi.Get(StreamKind.General, 0, "Composer");
            TGenre = mi.Get(StreamKind.General, 0, "Genre");
            TDate = mi.Get(StreamKind.General, 0, "Recorded_Date");
            TTool = mi.Get(StreamKind.General, 0, "Encoded_Application");
            TTempo = mi.Get(StreamKind.General, 0, "BPM");
            TComment = mi.Get(StreamKind.General, 0, "Comment");

            // These counts drive every loop below, so the number of appended tracks equals
            // CountTracks.
            countAudio = mi.Count_Get(StreamKind.Audio);
            countVideo = mi.Count_Get(StreamKind.Video);
            countText = mi.Count_Get(StreamKind.Text);
            // An MPEG-TS Menu is the program map, not a chapter list, so it gives no track.
            countMenu = (Extension == ".ts" || Extension == ".mts" || Extension == ".m2ts" || Extension == ".m2t") ? 0 : mi.Count_Get(StreamKind.Menu);
            CountTracks = countVideo + countAudio + countText + countMenu;

            // i is shared by all four loops as the MediaInfo index within its stream kind, while
            // the Tr index adds the offsets of the kinds before it.
            int i;
            if (countVideo > 0)
            {
                // Video tracks are appended first, so for these the MediaInfo index and the Tr
                // index are the same.
                for (i = 0; i < countVideo; i++)
                {
                    Tr.Add(new Track());
                    Tr[i].streamType = StreamType.Video;
                    Tr[i].file = File;
                    Tr[i].fileName = FileName;
                    Tr[i].fileExtension = Extension;
                    Tr[i].fileNameWithoutExtension = FileNameWithoutExtension;
                    Tr[i].fileDirectory = Directory;
                    Tr[i].savePath = Directory;
                    // Carries the Mux-mode hint, e.g. "hevc" for a .265 input, and null for all
                    // other inputs.
                    Tr[i].overrideExt = extOverride;
                    // Raw is the starting extraction mode; the format switch may change it to Avi.
                    Tr[i].extractMode = ExtractMode.Raw;

                    Tr[i].format = mi.Get(StreamKind.Video, i, "Format");
                    Tr[i].formatProfile = mi.Get(StreamKind.Video, i, "Format_Profile");
                    Tr[i].formatVersion = mi.Get(StreamKind.Video, i, "Format_Version");
                    Tr[i].duration = mi.Get(StreamKind.Video, i, "Duration/String3");
                    Tr[i].bitrate = mi.Get(StreamKind.Video, i, "BitRate/String");
                    Tr[i].bitrateNominal = mi.Get(StreamKind.Video, i, "BitRate_Nominal/String");
                    Tr[i].par = mi.Get(StreamKind.Video, i, "PixelAspectRatio");
                    // The numeric delay is read only for .mp4 and .mkv inputs, so other containers
                    // leave delay unset. delayString is always read.
                    if (Extension == ".mp4" || Extension == ".mkv")
                    {
                        Tr[i].delay = mi.Get(StreamKind.Video, i, "Delay");
                    }
                    Tr[i].delayString = mi.Get(StreamKind.Video, i, "Delay/String3");
                    Tr[i].dar = mi.Get(StreamKind.Video, i, "DisplayAspectRatio");
                    Tr[i].fpsMode = mi.Get(StreamKind.Video, i, "FrameRate_Mode");
                    Tr[i].fps = mi.Get(StreamKind.Video, i, "FrameRate");
                    Tr[i].fpsString = mi.Get(StreamKind.Video, i, "FrameRate/String");
                    Tr[i].streamSize = mi.Get(StreamKind.Video, i, "StreamSize/String3");
                    Tr[i].title = mi.Get(StreamKind.Video, i, "Title");
                    Tr[i].lang = mi.Get(StreamKind.Video, i, "Language/String3");
                    Tr[i].langString = mi.Get(StreamKind.Video, i, "Language/String");
                    Tr[i].def = mi.Get(StreamKind.Video, i, "Default");
                    Tr[i].forced = mi.Get(StreamKind.Video, i, "Forced");
                    Tr[i].id = mi.Get(StreamKind.Video, i, "ID");
                    Tr[i].width = mi.Get(StreamKind.Video, i, "Width");
                    Tr[i].height = mi.Get(StreamKind.Video, i, "Height");
                    // Example: an AVC stream 1920 wide and 1080 high gives a string starting
                    // "Video -- AVC -- 1920x1080 -- ", followed by bitrate, frame rate and stream
                    // size in MediaInfo's formatting.
                    Tr[i].shortInfo = string.Format("{0} -- {1} -- {2}x{3} -- {4} -- {5} -- {6}", Tr[i].streamType.ToString(), Tr[i].format, Tr[i].width, Tr[i].height, Tr[i].bitrate, Tr[i].fpsString, Tr[i].streamSize);
                    // FullShortinfo starts null, and C# string concatenation treats null as empty,
                    // so the first track simply begins the text.
                    FullShortinfo += Tr[i].shortInfo + "\n";
                    // countVisual counts video, audio and text streams but leaves menus out.
                    Tr[i].countVisual = countAudio + countVideo + countText;

                    // In Mux mode for Matroska, WebM, FLV and M2TS, every video track must be
                    // extracted before MP4Box can import it.
                    if (NeedsExtraction)
                    {
                        Tr[i].extractForMp4box = true;
                    }

                    // Container switch. MP4-family inputs allow raw and single-track extraction
                    // and the L-SMASH remuxer, while other listed containers allow only raw
                    // extraction. Both groups set extractForLsmash. Extensions not listed, such as
                    // raw streams or .mpg, set none of these flags.
                    switch (Extension)
                    {
                        case ".mp4":
                        case ".m4a":
                        case ".3gp":
                        case ".3g2":
                        case ".mov":
                            Tr[i].canExtractRaw = true;
                            Tr[i].canExtractSingle = true;
                            Tr[i].canUseLsmashRemuxer = true;
                            Tr[i].extractForLsmash = true;
                            break;
                        case ".flv":
                        case ".avi":
                        case ".mkv":
                        case ".mka":
                        case ".webm":
                        case ".m2ts":
                        case ".m2t":
                        case ".ts":
                        case ".mts":
                            Tr[i].canExtractRaw = true;
                            Tr[i].extractForLsmash = true;
                            break;
                    }

                    // The format switch runs after the container switch, which lets the FLV cases
                    // below withdraw canExtractRaw. Formats not listed get no output extensions,
                    // codec ID or support flags.
                    switch (Tr[i].format)
                    {
                        case "AVC":
                            // AVC inside AVI or MPEG-TS needs extraction before MP4Box import. AVC
                            // inside MP4, M4A, 3GP or 3G2 may also be extracted to AVI.
                            if (Extension == ".avi" || Extension == ".ts" || Extension == ".mts")
                            {
                                Tr[i].extractForMp4box = true;
                            }
                            if (Extension == ".mp4" || Extension == ".m4a" || Extension == ".3gp" || Extension == ".3g2")
                            {
                                Tr[i].canExtractAvi = true;
                            }
                            // Each formatExtension field holds the output extension for its own
                            // path. For AVC, two of the fields get ".264" and the other two get
                            // ".h264".
                            Tr[i].formatExtensionTsmux = Tr[i].formatExtensionFlvex = ".264";
                            Tr[i].formatExtensionMkvex = Tr[i].formatExtensionGen = ".h264";
                            // codecId holds the Matroska codec string. It is set only for formats
                            // that have one in this switch.
                            Tr[i].codecId = "V_MPEG4/ISO/AVC";
                            Tr[i].isSupportedMp4box = true;
                            Tr[i].isSupportedLsmash = true;
                            break;
                        // MPEG-4 Visual inside MP4-family or Matroska containers defaults to
                        // extraction as AVI. It is supported by MP4Box but not flagged for
                        // L-SMASH.
                        case "MPEG-4 Visual":
                            if (Extension == ".mp4" || Extension == ".m4a" || Extension == ".3gp" || Extension == ".3g2" || Extension == ".mkv" || Extension == ".mka")
                            {
                                Tr[i].canExtractAvi = true;
                                Tr[i].extractMode = ExtractMode.Avi;
                            }
                            Tr[i].formatExtensionGen = ".m4v";
                            Tr[i].formatExtensionMkvex = ".avi";
                            Tr[i].isSupportedMp4box = true;
                            break;
                        // HEVC follows the AVC rules for AVI and MPEG-TS, but without AVI
                        // extraction, and uses ".hevc" for three of its extension fields.
                        case "HEVC":
                            if (Extension == ".avi" || Extension == ".ts" || Extension == ".mts")
                            {
                                Tr[i].extractForMp4box = true;
                            }
                            Tr[i].formatExtensionTsmux = Tr[i].formatExtensionMkvex = Tr[i].formatExtensionGen = ".hevc";
                            Tr[i].codecId = "V_MPEGH/ISO/HEVC";
                            Tr[i].isSupportedMp4box = true;
                            Tr[i].isSupportedLsmash = true;
                            break;
                        // In FLV, Sorenson Spark has raw extraction withdrawn and AVI as its mode.
                        // In Matroska it keeps raw extraction from the container switch but
                        // defaults to AVI.
                        case "Sorenson Spark":
                            if (Extension == ".flv")
                            {
                                Tr[i].canExtractRaw = false;
                                Tr[i].canExtractAvi = true;
                                Tr[i].extractMode = ExtractMode.Avi;
                            }
                            else if (Extension == ".mkv" || Extension == ".mka")
                            {
                                Tr[i].canExtractAvi = true;
                                Tr[i].extractMode = ExtractMode.Avi;
                            }
                            Tr[i].formatExtensionMkvex = Tr[i].formatExtensionFlvex = ".avi";
                            Tr[i].formatExtensionGen = ".flv1";
                            break;
                        // VP6 gets the same treatment as Sorenson Spark, with WebM added to the
                        // Matroska group.
                        case "VP6":
                            if (Extension == ".flv")
                            {
                                Tr[i].canExtractRaw = false;
                                Tr[i].canExtractAvi = true;
                                Tr[i].extractMode = ExtractMode.Avi;
                            }
                            else if (Extension == ".mkv" || Extension == ".mka" || Extension == ".webm")
                            {
                                Tr[i].canExtractAvi = true;
                                Tr[i].extractMode = ExtractMode.Avi;
                            }
                            Tr[i].formatExtensionMkvex = Tr[i].formatExtensionFlvex = ".avi";
                            Tr[i].formatExtensionGen = ".vp6";
                            break;
                        // VC-1 may be extracted to AVI from Matroska and needs extraction for
                        // MP4Box from AVI. It is flagged for L-SMASH but not for MP4Box.
                        case "VC-1":
                            if (Extension == ".mkv" || Extension == ".mka")
                            {
                                Tr[i].canExtractAvi = true;
                            }
                            if (Extension == ".avi")
                            {
                                Tr[i].extractForMp4box = true;
                            }
                            Tr[i].codecId = "V_MS/VFW/WVC1";
                            Tr[i].formatExtensionMkvex = ".avi";
                            Tr[i].formatExtensionTsmux = Tr[i].formatExtensionGen = ".vc1";
                            Tr[i].isSupportedLsmash = true;
                            break;
                        // VP8 and VP9 get only their output extensions; neither support flag is
                        // set.
                        case "VP8":
                            Tr[i].formatExtensionGen = Tr[i].formatExtensionMkvex = ".vp8";
                            break;
                        case "VP9":
                            Tr[i].formatExtensionGen = Tr[i].formatExtensionMkvex = ".vp9";
                            break;
                        // Theora is written out as .ogg and is flagged for MP4Box only.
                        case "Theora":
                            Tr[i].formatExtensionGen = Tr[i].formatExtensionMkvex = ".ogg";
                            Tr[i].isSupportedMp4box = true;
                            break;
                        // The test order matters. A version string containing "1" picks .m1v
                        // before "2" is checked, and one containing neither, including an empty
                        // string, falls back to .mpg.
                        case "MPEG Video":
                            if (Tr[i].formatVersion.Contains("1"))
                            {
                                Tr[i].formatExtensionGen = ".m1v";
                            }
                            else
                            {
                                if (Tr[i].formatVersion.Contains("2"))
                                {
                                    Tr[i].formatExtensionGen = ".m2v";
                                }
                                else
                                {
                                    Tr[i].formatExtensionGen = ".mpg";
                                }
                            }
                            Tr[i].formatExtensionTsmux = ".mpv";
                            // The Mkvex extension follows whichever of the three generic
                            // extensions was chosen above.
                            Tr[i].formatExtensionMkvex = Tr[i].formatExtensionGen;
                            Tr[i].codecId = "V_MPEG-2";
                            Tr[i].isSupportedMp4box = true;
                            break;
                    }
                }
            }

            // Audio
            if (countAudio > 0)
            {
                int j;
                for (i = 0; i < countAudio; i++)
                {
                    // Places audio track i after all video tracks, e.g. with two video streams the
                    // first audio stream goes to Tr[2].
                    j = i + countVideo;
                    Tr.Add(new Track());
                    Tr[j].streamType = StreamType.Audio;
                    Tr[j].file = File;
                    Tr[j].fileName = FileName;
                    Tr[j].fileExtension = Extension;
                    Tr[j].fileNameWithoutExtension = FileNameWithoutExtension;
                    Tr[j].fileDirectory = Directory;
                    Tr[j].savePath = Directory;
                    Tr[j].overrideExt = extOverride;
                    Tr[j].extractMode = ExtractMode.Raw;
                    Tr[j].id = mi.Get(StreamKind.Audio, i, "ID");
                    Tr[j].format = mi.Get(StreamKind.Audio, i, "Format");
                    Tr[j].formatProfile = mi.Get(StreamKind.Audio, i, "Format_Profile");
                    Tr[j].bitrate = mi.Get(StreamKind.Audio, i, "BitRate/String");
                    Tr[j].bitrateMode = mi.Get(StreamKind.Audio, i, "BitRate_Mode");
                    Tr[j].channels = mi.Get(StreamKind.Audio, i, "Channel(s)");
                    Tr[j].samplingRate = mi.Get(StreamKind.Audio, i, "SamplingRate/String");
                    Tr[j].bitDepth = mi.Get(StreamKind.Audio, i, "BitDepth/String");
                    if (Extension == ".mp4" || Extension == ".mkv")
                    {
                        Tr[j].delay = mi.Get(StreamKind.Audio, i, "Delay");
                    }
                    Tr[j].delayString = mi.Get(StreamKind.Audio, i, "Delay/String3");
                    // Audio uses the String4 form of the stream size, while video uses String3.
                    Tr[j].streamSize = mi.Get(StreamKind.Audio, i, "StreamSize/String4");
                    Tr[j].title = mi.Get(StreamKind.Audio, i, "Title");
                    Tr[j].lang = mi.Get(StreamKind.Audio, i, "Language/String3");
                    Tr[j].langString = mi.Get(StreamKind.Audio, i, "Language/String");
                    Tr[j].def = mi.Get(StreamKind.Audio, i, "Default");
                    Tr[j].forced = mi.Get(StreamKind.Audio, i, "Forced");
                    Tr[j].shortInfo = string.Format("{0} -- {1} {2} -- {3} Channels -- {4} -- {5} -- {6}", Tr[j].streamType.ToString(), Tr[j].format, Tr[j].formatProfile, Tr[j].channels, Tr[j].bitrate, Tr[j].samplingRate, Tr[j].streamSize);
                    FullShortinfo += Tr[j].shortInfo + "\n";
                    Tr[j].countVisual = countAudio + countVideo + countText;

                    if (NeedsExtraction)
                    {
                        Tr[j].extractForMp4box = true;
                    }

                    // The test uses the track's fileExtension, which equals Extension, so .3gp,
                    // .mov and non-MP4 containers still get he_aac when the profile matches.
                    if (Tr[j].formatProfile.Contains("HE-AAC") && Tr[j].fileExtension != ".mp4" && Tr[j].fileExtension != ".m4a") // disable double AAC mux for mp4/m4a
                    {
                        Tr[j].he_aac = true;
                    }
                    else
                    {
                        Tr[j].he_aac = false;
                    }

                    // Same container rules as for video: the MP4 family gets single-track
                    // extraction and the L-SMASH remuxer, and the others get only raw extraction.
                    switch (Extension)
                    {
                        case ".mp4":
                        case ".m4a":
                        case ".3gp":
                        case ".3g2":
                        case ".mov":
                            Tr[j].canExtractRaw = true;
                            Tr[j].canExtractSingle = true;
                            Tr[j].canUseLsmashRemuxer = true;
                            Tr[j].extractForLsmash = true;
                            break;
                        case ".avi":
                        case ".mkv":
                        case ".mka":
                        case ".webm":
                        case ".flv":
                        case ".m2ts":
                        case ".m2t":
                        case ".ts":
                        case ".mts":
                            Tr[j].canExtractRaw = true;
                            Tr[j].extractForLsmash = true;
                            break;
                    }

                    // Formats not listed here keep Raw mode but get no output extensions or
                    // support flags.
                    switch (Tr[j].format)
                    {
                        case "AAC":
                            Tr[j].formatExtensionGen = Tr[j].formatExtensionFlvex = Tr[j].formatExtensionMkvex = Tr[j].formatExtensionTsmux = ".aac";
                            Tr[j].codecId = "A_AAC";
                            Tr[j].isSupportedMp4box = true;
                            Tr[j].isSupportedLsmash = true;
                            break;
                        // The test order matters. A profile containing "2" gives .mp2; otherwise
                        // one containing "3" gives .mp3, and one with neither gives .mpa. The
                        // Tsmux path always uses .mpa.
                        case "MPEG Audio":
                            if (Tr[j].formatProfile.Contains("2"))
                            {
                                Tr[j].formatExtensionGen = ".mp2";
                            }
                            else
                            {
                                if (Tr[j].formatProfile.Contains("3"))
                                {
                                    Tr[j].formatExtensionGen = ".mp3";
                                }
                                else
                                {
                                    Tr[j].formatExtensionGen = ".mpa";
                                }
                            }
                            Tr[j].formatExtensionTsmux = ".mpa";
                            Tr[j].formatExtensionMkvex = Tr[j].formatExtensionGen;
                            Tr[j].formatExtensionFlvex = Tr[j].formatExtensionGen;
                            Tr[j].codecId = "A_MP3";
                            Tr[j].isSupportedMp4box = true;
                            Tr[j].isSupportedLsmash = true;
                            break;
                        // AC-3 sets both support flags and jumps to the shared TrueHD code. E-AC-3
                        // sets only L-SMASH support, and TrueHD sets neither. So the three formats
                        // share their output handling but differ in which tools accept them.
                        case "AC-3":
                            Tr[j].isSupportedMp4box = true;
                            Tr[j].isSupportedLsmash = true;
                            goto case "TrueHD";
                        case "E-AC-3":
                            Tr[j].isSupportedLsmash = true;
                            goto case "TrueHD";
                        case "TrueHD":
                        case "TrueHD / AC-3":
                            // Inside MPEG-TS these formats need extraction for MP4Box; for .m2ts
                            // and .m2t inputs in Mux mode the flag already came from
                            // NeedsExtraction.
                            if (Extension == ".ts" || Extension == ".mts")
                            {
                                Tr[j].extractForMp4box = true;
                            }
                            // Every format reaching this block, including E-AC-3 and TrueHD, gets
                            // .ac3 and codec ID A_AC3.
                            Tr[j].formatExtensionGen = ".ac3";
                            Tr[j].formatExtensionMkvex = Tr[j].formatExtensionTsmux = Tr[j].formatExtensionGen;
                            Tr[j].codecId = "A_AC3";
                            break;
                        // Vorbis and Opus both go out as .ogg, but only Vorbis is flagged for
                        // MP4Box.
                        case "Vorbis":
                            Tr[j].formatExtensionGen = Tr[j].formatExtensionMkvex = ".ogg";
                            Tr[j].isSupportedMp4box = true;
                            break;
                        case "Opus":
                            Tr[j].formatExtensionGen = Tr[j].formatExtensionMkvex = ".ogg";
                            break;
                        // DTS in MPEG-TS needs extraction for MP4Box; DTS is flagged for L-SMASH
                        // only.
                        case "DTS":
                            if (Extension == ".ts" || Extension == ".mts")
                            {
                                Tr[j].extractForMp4box = true;
                            }
                            Tr[j].formatExtensionGen = ".dts";
                            Tr[j].formatExtensionMkvex = Tr[j].formatExtensionTsmux = Tr[j].formatExtensionGen;
                            Tr[j].codecId = "A_DTS";
                            Tr[j].isSupportedLsmash = true;
                            break;
                        // WMA sets only the generic extension.
                        case "WMA":
                            Tr[j].formatExtensionGen = ".wma";
                            break;
                        // PCM goes out as .wav with codec ID A_LPCM and no support flag; inside
                        // MPEG-TS it needs extraction for MP4Box.
                        case "PCM":
                            if (Extension == ".ts" || Extension == ".mts")
                            {
                                Tr[j].extractForMp4box = true;
                            }
                            Tr[j].formatExtensionGen = ".wav";
                            Tr[j].formatExtensionMkvex = Tr[j].formatExtensionTsmux = Tr[j].formatExtensionGen;
                            Tr[j].codecId = "A_LPCM";
                            break;
                        // FLAC sets only the generic and Mkvex extensions.
                        case "FLAC":
                            Tr[j].formatExtensionGen = ".flac";
                            Tr[j].formatExtensionMkvex = Tr[j].formatExtensionGen;
                            break;
                    }
                }
            }

            // TextTracks
            if (countText > 0)
            {
                for (i = 0; i < countText; i++)
                {
                    // Places text track i after all video and audio tracks.
                    int jj = i + countVideo + countAudio;
                    Tr.Add(new Track());
                    Tr[jj].streamType = StreamType.Text;
                    Tr[jj].file = File;
                    Tr[jj].fileName = FileName;
                    Tr[jj].fileNameWithoutExtension = FileNameWithoutExtension;
                    Tr[jj].fileDirectory = Directory;
                    Tr[jj].savePath = Directory;
                    Tr[jj].overrideExt = extOverride;
                    Tr[jj].extractMode = ExtractMode.Raw;
                    Tr[jj].fileExtension = Extension;
                    Tr[jj].id = mi.Get(StreamKind.Text, i, "ID");
                    Tr[jj].format = mi.Get(StreamKind.Text, i, "Format");
                    // Format_Compression is read only for text tracks.
                    Tr[jj].formatCompression = mi.Get(StreamKind.Text, i, "Format_Compression");
                    if (Extension == ".mp4" || Extension == ".mkv")
                    {
                        Tr[jj].delay = mi.Get(StreamKind.Text, i, "Delay");
                    }
                    Tr[jj].delayString = mi.Get(StreamKind.Text, i, "Delay/String3");
                    Tr[jj].title = mi.Get(StreamKind.Text, i, "Title");
                    Tr[jj].lang = mi.Get(StreamKind.Text, i, "Language/String3");
                    Tr[jj].langString = mi.Get(StreamKind.Text, i, "Language/String");
                    Tr[jj].def = mi.Get(StreamKind.Text, i, "Default");
                    Tr[jj].forced = mi.Get(StreamKind.Text, i, "Forced");
                    Tr[jj].shortInfo = string.Format("{0} -- {1}", Tr[jj].streamType.ToString(), Tr[jj].format);
                    FullShortinfo += Tr[jj].shortInfo + "\n";
                    // Text tracks always allow raw and L-SMASH extraction, whatever the container;
                    // MP4Box extraction follows NeedsExtraction.
                    Tr[jj].extractForMp4box = NeedsExtraction;
                    Tr[jj].extractForLsmash = true;
                    Tr[jj].canExtractRaw = true;
                    // Text formats not listed keep Raw mode and get no output extension.
                    switch (Tr[jj].format)
                    {
                        // VobSub and mp4s tracks both go out as .idx and are flagged for MP4Box.
                        case "VobSub":
                        case "mp4s":
                            Tr[jj].formatExtensionGen = Tr[jj].formatExtensionMkvex = ".idx";
                            Tr[jj].isSupportedMp4box = true;
                            break;
                        // PGS goes out as .sup for three of its paths and gets a codec ID, but no
                        // support flag.
                        case "PGS":
                            Tr[jj].formatExtensionGen = Tr[jj].formatExtensionMkvex = Tr[jj].formatExtensionTsmux = ".sup";
                            Tr[jj].codecId = "S_HDMV/PGS";
                            break;
                        case "SSA":
                            Tr[jj].formatExtensionGen = Tr[jj].formatExtensionMkvex = ".ssa";
                            break;
                        case "ASS":
                            Tr[jj].formatExtensionGen = Tr[jj].formatExtensionMkvex = ".ass";
                            break;
                        // Inside MP4, 3GP, 3G2 or MOV, Timed Text cannot be extracted raw; SRT is
                        // the default target and TTXT the alternative. Inside other containers raw
                        // extraction stays on. Every Timed Text track gets .ttxt as its generic
                        // extension.
                        case "Timed Text":
                            if (Extension == ".mp4" || Extension == ".3gp" || Extension == ".3g2" || Extension == ".mov")
                            {
                                Tr[jj].extractMode = ExtractMode.Srt;
                                Tr[jj].canExtractRaw = false;
                                Tr[jj].canExtractSrt = true;
                                Tr[jj].canExtractTtxt = true;
                            }
                            Tr[jj].formatExtensionGen = ".ttxt";
                            Tr[jj].isSupportedMp4box = true;
                            break;
                        // UTF-8 text goes out as .srt on three paths and is flagged for MP4Box.
                        case "UTF-8":
                            Tr[jj].formatExtensionGen = Tr[jj].formatExtensionMkvex = Tr[jj].formatExtensionTsmux = ".srt";
                            Tr[jj].codecId = "S_TEXT/UTF8";
                            Tr[jj].isSupportedMp4box = true;
                            break;
                    }
                }
            }

            // MenuTracks
            if (countMenu > 0)
            {
                // Menu tracks hold chapters. Both tools and the L-SMASH remuxer accept them,
                // MP4Box always needs them extracted, and they are written out as .chap. No
                // overrideExt is copied to them.
                for (i = 0; i < countMenu; i++)
                {
                    int jj = i + countVideo + countAudio + countText;
                    Tr.Add(new Track());
                    Tr[jj].isSupportedMp4box = true;
                    Tr[jj].isSupportedLsmash = true;
                    Tr[jj].canUseLsmashRemuxer = true;
                    Tr[jj].streamType = StreamType.Menu;
                    Tr[jj].file = File;
                    Tr[jj].fileName = FileName;
                    Tr[jj].fileExtension = Extension;
                    Tr[jj].fileNameWithoutExtension = FileNameWithoutExtension;
                    Tr[jj].fileDirectory = Directory;
                    Tr[jj].savePath = Directory;
                    Tr[jj].extractMode = ExtractMode.Raw;
                    Tr[jj].id = mi.Get(StreamKind.Menu, i, "ID");
                    Tr[jj].format = mi.Get(StreamKind.Menu, i, "Format");
                    // The summary for a menu is just the stream type name, "Menu".
                    Tr[jj].shortInfo = string.Format("{0}", Tr[jj].streamType.ToString());
                    FullShortinfo += Tr[jj].shortInfo + "\n";
                    Tr[jj].extractForMp4box = true;
                    Tr[jj].extractForLsmash = true;
                    Tr[jj].canExtractRaw = true;
                    Tr[jj].formatExtensionGen = Tr[jj].formatExtensionMkvex = ".chap";
                }
            }
            // Closed only after every Get call, since all values are read from the open handle.
            mi.Close();

            // Fallback for when no stream was counted, e.g. a file MediaInfo cannot read, or a
            // transport stream whose only stream is a menu. It adds one Video track flagged
            // isNotDetected, so callers still find a Tr[0].
            if (Tr.Count < 1)
            {
                Shortinfo = "File content could not be determined.";
                Tr.Add(new Track());
                Tr[0].isNotDetected = true;
                Tr[0].streamType = StreamType.Video;
                Tr[0].file = File;
                Tr[0].fileExtension = Extension;
                Tr[0].fileNameWithoutExtension = FileNameWithoutExtension;
                Tr[0].fileDirectory = Directory;
                Tr[0].savePath = Directory;
                Tr[0].overrideExt = extOverride;
                Tr[0].shortInfo = "Stream detection error, mux at own risk.";
            }
        }
        /// <summary>
        /// Runs MP4Box with -info on File, reads its standard error, and keeps the lines that
        /// contain "Chapter #". Each kept line is split on " - " into one Chaps row, e.g. a line of
        /// the form "Chapter #1 - A - B" gives "Chapter #1", "A" and "B". With no matching line,
        /// Chaps is an empty array, not null.
        /// </summary>
        private void ParseMp4Chapter()
        {
            List<string> lines = new List<string>();
            proc = new Proc();
            // The path is wrapped in quotes so that spaces in it stay part of one argument.
            proc.SetupProcess(mf.PathMp4box, string.Format("-info \"{0}\"", File));
            proc.StartProcessStdErr();
            // Lines are split only on CRLF, and empty lines are dropped; output separated by bare
            // LF would remain a single line.
            lines.AddRange(proc.StdError.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries));

            // Contains compares ordinally and is case-sensitive, so only lines with exactly
            // "Chapter #" are kept.
            List<string> chaps = lines.FindAll(delegate(string s) { return s.Contains("Chapter #"); });

            Chaps = new string[chaps.Count][];
            for (int i = 0; i < chaps.Count; i++)
            {
                // StringSplitOptions.None keeps empty pieces, so each row has exactly one more
                // element than the number of " - " separators in its line.
                Chaps[i] = chaps[i].Split(new string[] { " - " }, System.StringSplitOptions.None);
            }
        }
    }
}
