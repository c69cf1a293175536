/*
 * Builds L-SMASH muxer and remuxer jobs, tsMuxeR and FLV Extract demux jobs and an MP4Box mux of a
 * TS track with DestFileSettings, checks which tool each job starts, then runs the jobs through
 * the shared main window's queue and inspects the written files with FileInfos. The audio made by
 * Tone is marked fra, so its place among the eng tracks of the test file can be told apart in the
 * output.
 */
using System.Collections.Generic;
using System.IO;
using MP4.tool;
using Xunit;

namespace Mp4Gui.Tests
{
    /// <summary>The L-SMASH, tsMuxeR and FLV Extract jobs, built by DestFileSettings and run by the queue's worker.</summary>
    [Collection("app")]
    public class OtherToolsTests
    {
        private readonly AppFixture app;

        public OtherToolsTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>
        /// An 880 Hz tone in MP4 with a French language tag; its file is made once and reused by
        /// every test that calls this.
        /// </summary>
        private Track Tone()
        {
            Track t = app.Tracks(app.Media("tone.mp4", "-f lavfi -i sine=frequency=880:duration=4 -c:a aac"), StreamType.Audio)[0];
            t.lang = "fra";
            return t;
        }

        /// <summary>H.264 and MPEG audio Layer 2, the usual audio of a transport stream.</summary>
        private string Ts()
        {
            return app.Media("av.ts", "-i \"" + app.Mp4() + "\" -c:v copy -c:a mp2");
        }

        [Fact]
        public void MuxerWritesTracksExtractedToTemp()
        {
            Track video = app.Tracks(app.Mp4(), StreamType.Video)[0];
            video.lang = "deu";
            DestFileSettings df = app.Target(Path.Combine(app.Dir, "lsmash-muxer.mp4"), video, Tone());
            df.CodecId = "m4v";
            List<Job> jobs = df.GenerateCmdlnsMuxLsmash(false);
            // Two extraction jobs to temp come first, one for each track, so the muxer is the
            // third job; the separator keeps remuxer.exe from matching.
            Assert.EndsWith(Path.DirectorySeparatorChar + "muxer.exe", jobs[2].Tool);

            Assert.Equal(JobStatus.Done, app.Run(jobs).Status);
            Assert.Equal(new[] { "deu", "fra" }, new FileInfos(df.SavePath, Mode.Mux).Tr.ConvertAll(t => t.lang));
        }

        [Fact]
        public void RemuxerKeepsTheChosenTracksAndRemovesTheOthers()
        {
            Track video = app.Tracks(app.Mp4(), StreamType.Video)[0];
            DestFileSettings df = app.Target(Path.Combine(app.Dir, "lsmash-remuxer.mp4"), video, Tone());
            List<Job> jobs = df.GenerateCmdlnsMuxLsmash(true);
            Assert.Single(jobs);
            Assert.EndsWith("remuxer.exe", jobs[0].Tool);
            // The audio of the test file, its track 2, is not among the chosen tracks, so the
            // remuxer is told to drop it.
            Assert.Contains("?2:remove", jobs[0].Arguments);

            Assert.Equal(JobStatus.Done, app.Run(jobs).Status);
            List<Track> result = new FileInfos(df.SavePath, Mode.Mux).Tr;
            Assert.Equal(new[] { "AVC", "AAC" }, result.ConvertAll(t => t.format));
            Assert.Equal("fra", result[1].lang);
        }

        [Fact]
        public void RemuxerGivesAFileThatComesBackItsOwnInput()
        {
            // Mapping all of the input and then its audio again gives three tracks: video, eng
            // audio and a second eng audio.
            List<Track> a = new FileInfos(app.Media("av-2a.mp4", "-i \"" + app.Mp4() + "\" -map 0 -map 0:a -c copy"), Mode.Mux).Tr;
            // The tone goes between the two copies of the audio, so the languages eng, fra, eng
            // below prove the chosen order was kept.
            DestFileSettings df = app.Target(Path.Combine(app.Dir, "lsmash-return.mp4"), a[0], a[1], Tone(), a[2]);

            Assert.Equal(JobStatus.Done, app.Run(df.GenerateCmdlnsMuxLsmash(true)).Status);
            List<Track> result = new FileInfos(df.SavePath, Mode.Mux).Tr;
            Assert.Equal(new[] { "AVC", "AAC", "AAC", "AAC" }, result.ConvertAll(t => t.format));
            Assert.Equal(new[] { "eng", "fra", "eng" }, result.GetRange(1, 3).ConvertAll(t => t.lang));
        }

        [Fact]
        public void ATrackTheRemuxerCannotTakeFallsBackToTheMuxer()
        {
            // A raw AAC stream outside any MP4, which the remuxer cannot take, so the last job is
            // the muxer.
            Track raw = app.Tracks(app.Media("tone.aac", "-f lavfi -i sine=duration=4 -c:a aac"), StreamType.Audio)[0];
            DestFileSettings df = app.Target(Path.Combine(app.Dir, "lsmash-fallback.mp4"), app.Tracks(app.Mp4(), StreamType.Video)[0], raw);
            List<Job> jobs = df.GenerateCmdlnsMuxLsmash(true);
            Assert.EndsWith(Path.DirectorySeparatorChar + "muxer.exe", jobs[jobs.Count - 1].Tool);

            Assert.Equal(JobStatus.Done, app.Run(jobs).Status);
            Assert.Equal(2, new FileInfos(df.SavePath, Mode.Mux).Tr.Count);
        }

        [Fact]
        public void TsTrackExtractsWithTsMuxer()
        {
            // The TS carries MPEG Layer 2 audio, which the inspection names MPEG Audio.
            Track audio = app.Tracks(Ts(), StreamType.Audio, Mode.Demux)[0];
            List<Job> jobs = app.Target(null, audio).GenerateCmdlnsDemux();

            Assert.Equal(JobStatus.Done, app.Run(jobs).Status);
            Assert.Equal("MPEG Audio", new FileInfos(jobs[0].Target, Mode.Mux).Tr[0].format);
        }

        [Fact]
        public void MuxAllOfATsEndsDone()
        {
            List<JobList> queue = app.Field<List<JobList>>("JobQueue");
            app.Ui(() => queue.Clear());
            // MuxAll takes a string array, so the array is wrapped in an object array to reach it
            // as one argument instead of being spread by params.
            app.Call("MuxAll", new object[] { new[] { Ts() } });
            app.RunQueue();

            // The queue was emptied before MuxAll, so its first entry is the one MuxAll added.
            Assert.Equal(JobStatus.Done, queue[0].Status);
            Assert.Equal(new[] { "AVC", "MPEG Audio" }, new FileInfos(queue[0].Target, Mode.Mux).Tr.ConvertAll(t => t.format));
        }

        [Fact]
        public void FlvTrackExtractsWithFlvExtract()
        {
            Track video = app.Tracks(app.Media("av.flv", "-i \"" + app.Mp4() + "\" -c copy"), StreamType.Video, Mode.Demux)[0];
            List<Job> jobs = app.Target(null, video).GenerateCmdlnsDemux();

            Assert.Equal(JobStatus.Done, app.Run(jobs).Status);
            Assert.Equal("AVC", new FileInfos(jobs[0].Target, Mode.Mux).Tr[0].format);
        }

        [Fact]
        public void MuxedTsTrackGoesThroughTempAndIsRenamed()
        {
            Track video = app.Tracks(Ts(), StreamType.Video)[0];
            List<Job> jobs = app.Target(Path.Combine(app.Dir, "from-ts.mp4"), video).GenerateCmdlinesMuxMp4box();
            Assert.EndsWith("tsmuxer.exe", jobs[0].Tool);
            // The video tsMuxeR extracts is to be found in the program's temp folder with a .h264
            // extension; the second job muxes it, so its target is the MP4 checked below.
            Assert.Equal(".h264", Path.GetExtension(jobs[0].TempFile));
            Assert.StartsWith(app.Form.PathTempMp4tool, jobs[0].TempFile);

            Assert.Equal(JobStatus.Done, app.Run(jobs).Status);
            Assert.Equal("AVC", new FileInfos(jobs[1].Target, Mode.Mux).Tr[0].format);
        }
    }
}
