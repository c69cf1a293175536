/*
 * Each test builds MP4Box jobs with DestFileSettings for muxing, extraction, splitting or joining,
 * runs them as one entry of the shared main window's job queue, and checks the written files by
 * inspecting them again with FileInfos. The input media are made with ffmpeg in the fixture's
 * temporary folder and kept by name, so tests asking for the same name reuse one file. The
 * collection attribute gives every test here the one AppFixture, so they share the form, its queue
 * and its log, and xUnit runs them one after another.
 */
using System.Collections.Generic;
using System.IO;
using MP4.tool;
using Xunit;

namespace Mp4Gui.Tests
{
    /// <summary>The MP4Box jobs, built by DestFileSettings and run by the queue's worker.</summary>
    [Collection("app")]
    public class Mp4BoxTests
    {
        private readonly AppFixture app;

        public Mp4BoxTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>
        /// Writes a chapter file in milliseconds (TIMEBASE 1/1000) with "Intro" from 0 to 2000 and
        /// "Main part" from 2000 to 4000, and copies the 4 s test file with these chapters; Media
        /// runs ffmpeg only if chaptered.mp4 is missing, so the chapter file is rewritten on each
        /// call but the MP4 is made once.
        /// </summary>
        public string Chaptered()
        {
            string chapters = Path.Combine(app.Dir, "chapters.ffmeta");
            File.WriteAllText(chapters, ";FFMETADATA1\n[CHAPTER]\nTIMEBASE=1/1000\nSTART=0\nEND=2000\ntitle=Intro\n[CHAPTER]\nTIMEBASE=1/1000\nSTART=2000\nEND=4000\ntitle=Main part\n");
            return app.Media("chaptered.mp4", "-i \"" + app.Mp4() + "\" -i \"" + chapters + "\" -map 0 -map_chapters 1 -c copy");
        }

        [Fact]
        public void MuxTakesTracksOfTwoSourcesWithLanguageAndName()
        {
            Track video = app.Tracks(app.Mp4(), StreamType.Video)[0];
            Track audio = app.Tracks(app.Media("tone.aac", "-f lavfi -i sine=duration=4 -c:a aac"), StreamType.Audio)[0];
            audio.lang = "fra";
            audio.title = "Commentary";
            // 16:11 is 1.4545..., so the check below only compares the start of the ratio the
            // inspection reports.
            video.par = "16:11";
            string target = Path.Combine(app.Dir, "muxed.mp4");

            Assert.Equal(JobStatus.Done, app.Run(app.Target(target, video, audio).GenerateCmdlinesMuxMp4box()).Status);
            List<Track> result = new FileInfos(target, Mode.Mux).Tr;
            Assert.Equal(new[] { "AVC", "AAC" }, result.ConvertAll(t => t.format));
            Assert.Equal("fra", result[1].lang);
            Assert.Equal("Commentary", result[1].title);
            Assert.StartsWith("1.45", result[0].par);
        }

        [Fact]
        public void MuxOfAnMkvTrackGoesThroughMkvextract()
        {
            string mkv = app.Media("av.mkv", "-i \"" + app.Mp4() + "\" -c copy");
            Track audio = app.Tracks(mkv, StreamType.Audio)[0];
            List<Job> jobs = app.Target(Path.Combine(app.Dir, "from-mkv.mp4"), audio).GenerateCmdlinesMuxMp4box();
            // The MKV audio must first leave its container through mkvextract, so the MP4 is
            // written by the second job and its target is checked.
            Assert.EndsWith("mkvextract.exe", jobs[0].Tool);

            Assert.Equal(JobStatus.Done, app.Run(jobs).Status);
            Assert.Equal("AAC", new FileInfos(jobs[1].Target, Mode.Mux).Tr[0].format);
        }

        [Fact]
        public void ExtractWritesTheTargetTheProgramNames()
        {
            Track video = app.Tracks(app.Mp4(), StreamType.Video, Mode.Demux)[0];
            // For extraction the track's savePath is the output folder; the file name is the
            // program's own choice, read back from the job's Target.
            video.savePath = app.Dir;
            List<Job> jobs = app.Target(null, video).GenerateCmdlnsDemux();

            Assert.Equal(JobStatus.Done, app.Run(jobs).Status);
            Assert.Equal("AVC", new FileInfos(jobs[0].Target, Mode.Mux).Tr[0].format);
        }

        [Fact]
        public void TimedTextExtractsAsSrtAndTtxtUnderTheTargetNames()
        {
            string srt = Path.Combine(app.Dir, "cues.srt");
            File.WriteAllText(srt, "1\n00:00:00,500 --> 00:00:01,500\nHello\n\n2\n00:00:02,000 --> 00:00:03,000\nWorld\n");
            string subtitled = app.Media("subtitled.mp4", "-i \"" + app.Mp4() + "\" -i \"" + srt + "\" -map 0 -map 1 -c copy -c:s mov_text");
            // The track is fetched anew for each mode, so each pass sets extractMode on a fresh
            // Track; "World" is the text of the second cue, and both output formats carry it.
            foreach (ExtractMode mode in new[] { ExtractMode.Srt, ExtractMode.Ttxt })
            {
                Track text = app.Tracks(subtitled, StreamType.Text, Mode.Demux)[0];
                text.extractMode = mode;
                List<Job> jobs = app.Target(null, text).GenerateCmdlnsDemux();

                Assert.Equal(JobStatus.Done, app.Run(jobs).Status);
                Assert.Contains("World", File.ReadAllText(jobs[0].Target));
            }
        }

        [Fact]
        public void SplitAtTimestampsWritesEachPart()
        {
            DestFileSettings df = new DestFileSettings(new FileInfos(app.Mp4("split.mp4"), Mode.Split));
            df.SplMode = SplitMode.TimeStamps;
            // A split at 2 s of the 4 s file gives two parts of about 2 s each; with a key frame
            // every 10 frames at 25 fps, 2 s falls on frame 50, a key frame.
            df.SplitTimes = "2";
            List<Job> jobs = df.GenerateCmdlnsSplit();

            Assert.Equal(JobStatus.Done, app.Run(jobs).Status);
            Assert.Equal(2, jobs.Count);
            Assert.All(jobs, j => Assert.StartsWith("00:00:02", new FileInfos(j.Target, Mode.Cat).Duration));
        }

        [Fact]
        public void SplitBySizeKeepsEachPartUnderTheSize()
        {
            string source = app.Mp4("sized.mp4");
            DestFileSettings df = new DestFileSettings(new FileInfos(source, Mode.Split));
            // splitSize is private, so it is set by reflection; the check below reads 30 as
            // kilobytes, comparing each part with 30 * 1024 bytes.
            typeof(DestFileSettings).GetField("splitSize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(df, 30);
            List<Job> jobs = df.GenerateCmdlnsSplit();

            Assert.Equal(JobStatus.Done, app.Run(jobs).Status);
            string[] parts = Directory.GetFiles(app.Dir, "sized_???.mp4");
            Assert.True(parts.Length > 1);
            Assert.All(parts, p => Assert.True(new FileInfo(p).Length <= 30 * 1024));
        }

        [Fact]
        public void ChaptersOfInfoBecomeChapsAndSplitByChapter()
        {
            DestFileSettings df = new DestFileSettings(new FileInfos(Chaptered(), Mode.Split));
            Assert.Equal(2, df.Chaps.Length);
            // Each chapter becomes a row of its number, its start time and its quoted title, so
            // the second row describes the chapter starting at 2 s.
            Assert.Equal(new[] { "Chapter #2", "00:00:02.000", "\"Main part\"" }, df.Chaps[1]);

            df.SplMode = SplitMode.Chapter;
            // Choosing chapter 2 splits out its span from 2 s to 4 s, which the program puts into
            // the target name as 2s-4s.
            df.SelectedChapterIndex = 2;
            List<Job> jobs = df.GenerateCmdlnsSplit();
            Assert.Equal(JobStatus.Done, app.Run(jobs).Status);
            Assert.EndsWith("chaptered_2s-4s.mp4", jobs[0].Target);
            Assert.True(File.Exists(jobs[0].Target));
        }

        [Fact]
        public void JoinWritesBothFilesAsOne()
        {
            DestFileSettings df = new DestFileSettings(new FileInfos(app.Mp4(), Mode.Cat));
            df.SavePath = Path.Combine(app.Dir, "joined.mp4");
            // The same 4 s file is joined with itself, so the result must last 8 s.
            List<Job> jobs = df.GenerateCmdlnsCat(new[] { app.Mp4(), app.Mp4() });

            Assert.Equal(JobStatus.Done, app.Run(jobs).Status);
            Assert.StartsWith("00:00:08", new FileInfos(df.SavePath, Mode.Cat).Duration);
        }

        [Fact]
        public void AnOptionTheToolLacksEndsTheJobInError()
        {
            DestFileSettings df = app.Target(Path.Combine(app.Dir, "bad.mp4"), app.Tracks(app.Mp4(), StreamType.Video)[0]);
            // The unknown option is passed on to the tool, whose failure must set the job to Error
            // and leave "(error)" in the form's log.
            df.CmdOptions = "-unknown-option";

            Assert.Equal(JobStatus.Error, app.Run(df.GenerateCmdlinesMuxMp4box()).Status);
            Assert.Contains("(error)", app.Ui(() => app.Form.Log.CompleteLog));
        }
    }
}
