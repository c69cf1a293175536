using System.ComponentModel;

namespace MP4.tool
{
    // The names are printed in the track lists and lower-cased into tool arguments.
    public enum StreamType
    {
        Video,
        Audio,
        Text,
        Menu
    }

    public enum ExtractMode
    {
        Raw,
        Avi,
        Single,
        Srt,
        Ttxt
    }

    public enum Mode
    {
        Nothing,
        Mux,
        Demux,
        Split,
        Cat,
        JobQueue
    }

    // Size stays the first value: TextBoxSplitSaveTextChanged treats default(SplitMode) as one of
    // the modes that show a note instead of a save path.
    public enum SplitMode
    {
        Size,
        Chapter,
        TimeIndex,
        TimeSpan,
        TimeStamps,
        Frame
    }

    public enum JobStatus
    {
        [Description("Waiting")]
        Waiting,
        [Description("In progress")]
        InProgress,
        [Description("Done")]
        Done,
        [Description("Error")]
        Error,
        [Description("Canceled")]
        Canceled,
        [Description("Target exists on disc")]
        OnDisc,
        [Description("Target already in JobQueue")]
        InJobqueue,
        [Description("Cancelation pending")]
        CancelationPending
    }
}
