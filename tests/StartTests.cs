/*
 * Checks the tool probes logged at startup, that Proc reads one output stream of a child process
 * while that process fills the other, and that FileInfos lists the tracks of the test MP4 and
 * rejects an unknown file type.
 */
using System.IO;
using System.Threading.Tasks;
using MP4.tool;
using Xunit;

namespace Mp4Gui.Tests
{
    [Collection("app")]
    public class StartTests
    {
        private readonly AppFixture app;

        public StartTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void StartProbesMediaInfoAndMkvextract()
        {
            string log = app.Ui(() => app.Form.Log.CompleteLog);
            Assert.Matches(@"\[found\]: MediaInfoLib", log);
            Assert.Matches(@"\[found\]: mkvextract", log);
        }

        [Fact]
        public async Task ProbeReadsOneStreamWhileTheToolFillsTheOther()
        {
            Proc proc = new Proc();
            // The shell writes 200000 bytes to stderr before echoing to stdout; if reading stdout
            // blocks while stderr fills, the 20 s delay wins the race and the test fails. The
            // second call swaps the two streams.
            proc.SetupProcess("sh", "-c \"head -c 200000 /dev/zero >&2; echo out\"");
            Task read = Task.Run(() => proc.StartProcessStdOut());
            Assert.Same(read, await Task.WhenAny(read, Task.Delay(20000)));
            Assert.Equal("out\n", proc.StdOut);

            proc.SetupProcess("sh", "-c \"head -c 200000 /dev/zero; echo err >&2\"");
            read = Task.Run(() => proc.StartProcessStdErr());
            Assert.Same(read, await Task.WhenAny(read, Task.Delay(20000)));
            Assert.Equal("err\n", proc.StdError);
        }

        [Fact]
        public void InspectListsTracksOfAnMp4AndRejectsUnknownTypes()
        {
            // Expects two tracks from the fixture's MP4: AVC video with id 1, then AAC with id 2
            // and language eng.
            FileInfos fi = new FileInfos(app.Mp4(), Mode.Mux);
            Assert.True(fi.IsSupportedMp4box);
            Assert.Equal(2, fi.Tr.Count);
            Assert.Equal(StreamType.Video, fi.Tr[0].streamType);
            Assert.Equal("AVC", fi.Tr[0].format);
            Assert.Equal("1", fi.Tr[0].id);
            Assert.Equal("AAC", fi.Tr[1].format);
            Assert.Equal("2", fi.Tr[1].id);
            Assert.Equal("eng", fi.Tr[1].lang);

            // A one-byte text file with an unknown extension must not count as supported.
            string other = Path.Combine(app.Dir, "notes.xyz");
            File.WriteAllText(other, "x");
            Assert.False(new FileInfos(other, Mode.Mux).IsSupportedMp4box);
        }
    }
}
