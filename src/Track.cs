/*
 * Holds the facts about one stream, plus the choices made for it, as public fields with no
 * behaviour of their own. Until something assigns them, strings stay null, flags stay false and
 * countVisual stays 0. Even measures such as width, duration, bitrate and fps are kept as text, so
 * any code that calculates with them has to parse them first and must deal with null or
 * non-numeric values.
 */
namespace MP4.tool
{
    /// <summary>
    /// One stream of a source file, as FileInfos read it, together with the settings the user
    /// gives it for muxing or extracting.
    /// </summary>
    public class Track
    {
        public string file;
        public string fileName;
        public string fileExtension;
        public string fileNameWithoutExtension;
        public string fileDirectory;
        public string savePath;
        public ExtractMode extractMode;
        public string shortInfo;
        public string id;
        public string format;
        public string formatProfile;
        public string formatExtensionGen;
        /// <summary>
        /// One extension field for each extraction tool, next to formatExtensionGen, since a stream
        /// can need a different file extension depending on which tool writes it.
        /// </summary>
        public string formatExtensionMkvex;
        public string formatExtensionFlvex;
        public string formatExtensionTsmux;
        public string formatCompression;
        public string formatVersion;
        public string codecId;
        public string width;
        public string height;
        public string duration;
        public string bitrate;
        public string bitrateMode;
        public string bitrateNominal;
        public string par;
        public string dar;
        public string fps;
        public string fpsString;
        public string fpsMode;
        public string fpsNominal;
        public string channels;
        public string samplingRate;
        public string bitDepth;
        public string delay;
        public string delayString;
        public string streamSize;
        public string title;
        public string lang;
        public string langString;
        public string def;
        public string forced;
        public string copyRight;
        /// <summary>
        /// These flags start false, so a track whose fields were never filled in counts as
        /// unsupported and not extractable in every mode.
        /// </summary>
        public bool isSingleFile;
        public bool extractForMp4box;
        public bool extractForLsmash;
        public bool he_aac;
        public bool qt_bvops;
        public bool isSupportedMp4box;
        public bool isSupportedLsmash;
        public string overrideExt;
        public bool canExtractRaw;
        public bool canExtractAvi;
        public bool canExtractSingle;
        public bool canExtractSrt;
        public bool canExtractTtxt;
        public bool isNotDetected;
        public bool canUseLsmashRemuxer;
        public int countVisual;
        public StreamType streamType;
    }
}
