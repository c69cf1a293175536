using System.IO;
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
        public void InspectListsTracksOfAnMp4AndRejectsUnknownTypes()
        {
            FileInfos fi = new FileInfos(app.Mp4(), Mode.Mux);
            Assert.True(fi.IsSupportedMp4box);
            Assert.Equal(2, fi.Tr.Count);
            Assert.Equal(StreamType.Video, fi.Tr[0].streamType);
            Assert.Equal("AVC", fi.Tr[0].format);
            Assert.Equal("1", fi.Tr[0].id);
            Assert.Equal("AAC", fi.Tr[1].format);
            Assert.Equal("2", fi.Tr[1].id);
            Assert.Equal("eng", fi.Tr[1].lang);

            string other = Path.Combine(app.Dir, "notes.xyz");
            File.WriteAllText(other, "x");
            Assert.False(new FileInfos(other, Mode.Mux).IsSupportedMp4box);
        }
    }
}
