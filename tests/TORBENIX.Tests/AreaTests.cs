/*
 * Tests for the time-based areas of a recording: Timestamp arithmetic, turning cut lists into the
 * kept areas between them, neutral areas into cuts and chapters, and how audio and video format
 * lists are summed up over a track. The helpers Area, CutTrack and Fmt give every time in whole
 * seconds and multiply it by Sec, so expected tick values read as seconds times 90000. CutTrack is
 * rebuilt for each test that needs it, so changes to its lists never carry from one test to the
 * next. The later tests cover CalcReal, deep copies made by Clone, and how recordings compare and
 * print.
 */
using TORBENIX.Basics;
using TORBENIX.Projects;
using Xunit;

namespace TORBENIX.Tests
{
    public class AreaTests
    {
        /// <summary>
        /// 10 s is 900000 ticks here, and 4 s is 360000.
        /// </summary>
        const long Sec = 90000; // Timestamp ticks per second

        /// <summary>
        /// Builds an area of type T from `from` to `to` seconds whose positions span exactly 100
        /// values, pos to pos + 99. For example, pos 500 gives 500..599.
        /// </summary>
        static T Area<T>(long from, long to, long pos) where T : BaseArea, new()
        {
            T a = new T();
            a.StartTime = new Timestamp(from * Sec);
            a.EndTime = new Timestamp(to * Sec);
            a.Start = pos;
            a.End = pos + 99;
            return a;
        }

        // a 100 s recording with the cuts 10-20 s and 50-60 s
        static VideoTrack CutTrack()
        {
            VideoTrack track = new VideoTrack();
            track.FirstPts = new Timestamp(0);
            track.LastPts = new Timestamp(100 * Sec);
            // With a Size of 1000, the last neutral area is expected to end at position 999 in
            // NeutralAreasGiveCutsAndChapters.
            track.Size = 1000;
            track.PacketSize = PacketSize.TS;
            track.FPS = FramesPerSecond.FPS_25;
            track.CutList = new CutList();
            // The cuts are added latest first, yet the tests below expect their results in
            // ascending time order.
            track.CutList.Add(Area<CutArea>(50, 60, 500));
            track.CutList.Add(Area<CutArea>(10, 20, 100));
            return track;
        }

        [Fact]
        public void TimestampArithmeticAndComparison()
        {
            Timestamp a = new Timestamp(10 * Sec), b = new Timestamp(4 * Sec);
            // 10 s + 4 s is 1260000 ticks.
            Assert.Equal(14 * Sec, (a + b).Ticks);
            // The difference is 6 s, which is 540000 ticks or 6000 ms.
            Assert.Equal(6000, (a - b).ConvertToMilliseconds());
            Assert.True(b < a && b <= a && a > b && a >= b && a != b);
            Assert.True(a == new Timestamp(10 * Sec));
            // The == operator has to take a null operand without throwing.
            Assert.False(a == null);
            Timestamp c = a;
            // At 90000 ticks per second, 90 ticks is 1 ms, so 10000 ms becomes 10001 ms.
            c += 90;
            Assert.Equal(10001.0, c.ToMilliseconds());
            Assert.Equal(10 * Sec, a.Ticks); // += makes a new value, the shared one stays
            // The text form is hours:minutes:seconds.milliseconds.
            Assert.Equal("00:00:10.001", c.ToString());
            // 0x200000005 is 2^33 + 5, so keeping 33 bits leaves 5.
            Assert.Equal(5L, Timestamp.FromPts(0x200000005L).Ticks); // 33 bit PTS wraps
        }

        [Fact]
        public void ReversedCutListHoldsTheAreasBetweenTheCuts()
        {
            // Around the cuts 10-20 s and 50-60 s of the 0-100 s track, the kept areas are 0-10,
            // 20-50 and 60-100 s. That is 10 + 30 + 40 = 80 s.
            CutList kept = CutList.GetReversedCutList(CutTrack());
            Assert.Equal(new long[] { 0, 20, 60 }, kept.ConvertAll(a => a.StartTime.Ticks / Sec).ToArray());
            Assert.Equal(new long[] { 10, 50, 100 }, kept.ConvertAll(a => a.EndTime.Ticks / Sec).ToArray());
            Assert.Equal(80 * Sec, kept.Duration.Ticks);
            // With no cuts and no PTS range set, the reversed list is expected to be empty rather
            // than to hold one area.
            Assert.Empty(CutList.GetReversedCutList(new VideoTrack { CutList = new CutList() }));
        }

        [Fact]
        public void NeutralAreasGiveCutsAndChapters()
        {
            VideoTrack track = CutTrack();
            track.CutList.Add(Area<CutArea>(0, 0, 0)); // an empty cut leaves no empty area
            NeutralAreaList neutral = NeutralAreaList.GetReversedCutList(track);
            // There are still three areas, because the added 0-0 s cut does not split off an empty
            // one.
            Assert.Equal(3, neutral.Count);
            Assert.All(neutral, a => Assert.IsType<NeutralArea>(a));
            // Each neutral area after a cut is expected to start at that cut's End position: the
            // 10-20 s cut spans 100..199, and the 50-60 s cut spans 500..599.
            Assert.Equal(new long[] { 199, 599 }, new[] { neutral[1].Start, neutral[2].Start });
            Assert.Equal(999, neutral[2].End);

            CutList cuts = CutList.GetCutList(neutral);
            // The test expects 80 s here, the same total as the kept areas in the test above.
            Assert.Equal(80 * Sec, cuts.Duration.Ticks);

            // chapters meet the gaps' halves and move by the recorded shifts
            ChapterList chapters = ChapterList.GetChapterList(neutral);
            Assert.Equal(3, chapters.Count);
            // The expected values are in ticks: 800000 is about 8.9 s, inside the kept area 0-10
            // s. Likewise 1900000 and 4300000 (about 21.1 s and 47.8 s) lie in 20-50 s, and
            // 5600000 (about 62.2 s) lies in 60-100 s.
            Assert.Equal(800000, chapters[0].EndTime.Ticks);
            Assert.Equal(1900000, chapters[1].StartTime.Ticks);
            Assert.Equal(4300000, chapters[1].EndTime.Ticks);
            Assert.Equal(5600000, chapters[2].StartTime.Ticks);

            // A 3 s track without cuts yields exactly one neutral area covering it.
            NeutralAreaList whole = NeutralAreaList.GetReversedCutList(new VideoTrack { FirstPts = new Timestamp(0), LastPts = new Timestamp(3 * Sec), CutList = new CutList() });
            Assert.Single(whole);
            // areas of 5 s and less make no chapter
            Assert.Empty(ChapterList.GetChapterList(whole));
        }

        [Fact]
        public void FinalAudioFormatIsTheRichestOverTheWholeTrack()
        {
            AudioTrack track = new AudioTrack { FormatList = new AudioFormatList() };
            // The three areas are 0-10 s stereo with LFE, 10-50 s 3/2 with LFE, and 50-60 s 3/2
            // without LFE.
            track.FormatList.Add(Fmt(0, 10, Ac3AudioTrack.Ac3Mode.DD20, Ac3AudioTrack.LfMode.On));
            track.FormatList.Add(Fmt(10, 50, Ac3AudioTrack.Ac3Mode.DD32, Ac3AudioTrack.LfMode.On));
            track.FormatList.Add(Fmt(50, 60, Ac3AudioTrack.Ac3Mode.DD32, Ac3AudioTrack.LfMode.Off));

            // With no video track, the result is expected to take the 3/2 mode with LFE (the
            // format of the 10-50 s area) and to span from the first start to the last end, 0-60
            // s.
            AudioFormatArea final = track.GetFinalAudioFormat(null);
            Assert.Equal((int)Ac3AudioTrack.Ac3Mode.DD32, final.Mode);
            Assert.Equal(Ac3AudioTrack.LfMode.On, final.Ac3LfMode);
            Assert.Equal(0, final.StartTime.Ticks);
            Assert.Equal(60 * Sec, final.EndTime.Ticks);

            // the format lookup: start inside, end outside
            Assert.Same(track.FormatList[1], track.FormatList.GetAudioFormatArea(new Timestamp(10 * Sec)));
            Assert.Null(track.FormatList.GetAudioFormatArea(new Timestamp(60 * Sec)));

            VideoTrack video = new VideoTrack { FirstPts = new Timestamp(5 * Sec), LastPts = new Timestamp(55 * Sec) };
            // When a video track is given, the span is expected to follow its FirstPts..LastPts of
            // 5-55 s instead of the formats' 0-60 s.
            final = track.GetFinalAudioFormat(video);
            Assert.Equal(5 * Sec, final.StartTime.Ticks);
            Assert.Equal(55 * Sec, final.EndTime.Ticks);

            // no formats: the area spans the recording
            track.FormatList.Clear();
            Assert.Equal(55 * Sec, track.GetFinalAudioFormat(video).EndTime.Ticks);
        }

        /// <summary>
        /// Builds an AC3 format area with fixed 448000 and 48000 values, which reappear in its text
        /// form in the Clone test. Its times are in seconds, and its Start position is the start
        /// second itself.
        /// </summary>
        static AudioFormatArea Fmt(long from, long to, Ac3AudioTrack.Ac3Mode mode, Ac3AudioTrack.LfMode lfe)
        {
            AudioFormatArea a = new AudioFormatArea(mode, lfe, 448000, 48000, false);
            a.StartTime = new Timestamp(from * Sec);
            a.EndTime = new Timestamp(to * Sec);
            a.Start = from;
            return a;
        }

        [Fact]
        public void TotalVideoFormatIsTheLongestOverAllAreas()
        {
            VideoFormatList list = new VideoFormatList();
            // An empty list has no total format: the result is null, not an empty area.
            Assert.Null(list.TotalVideoFormatArea);
            // The SD area lasts 10 s and the HD area 80 s. The total is expected to take the HD
            // resolution and aspect ratio but span all of 0-90 s.
            VideoFormatArea sd = Area<VideoFormatArea>(0, 10, 0), hd = Area<VideoFormatArea>(10, 90, 100);
            sd.AR = AspectRatio.AR_4_3; sd.Resolution = new Resolution(720, 576);
            hd.AR = AspectRatio.AR_16_9; hd.Resolution = new Resolution(1920, 1080); hd.FPS = FramesPerSecond.FPS_25;
            list.Add(sd);
            list.Add(hd);
            VideoFormatArea total = list.TotalVideoFormatArea;
            Assert.Equal("1920x1080 16:9", total.ResolutionAndAspectAsString());
            Assert.Equal(0, total.StartTime.Ticks);
            Assert.Equal(90 * Sec, total.EndTime.Ticks);
            // The lookup includes an area's start and excludes its end, so 0 s finds the SD area
            // and 90 s finds nothing.
            Assert.Same(sd, list.GetVideoFormatArea(new Timestamp(0)));
            Assert.Null(list.GetVideoFormatArea(new Timestamp(90 * Sec)));
        }

        [Fact]
        public void CalcRealSizesTheCuts()
        {
            CutList cuts = new CutList();
            // This cut is marked backwards in both time (20 s to 10 s) and position (300 to 100).
            CutArea cut = Area<CutArea>(20, 10, 0);
            cut.Start = 300; cut.End = 100; // marked backwards
            cuts.Add(cut);
            cuts.Add(Area<CutArea>(50, 60, 500));
            // CalcReal is expected to swap the ends into order and size each cut inclusively. The
            // first cut becomes 100..300 at 10 s, which is 300 - 100 + 1 = 201 bytes. The second
            // cut, 500..599, adds 100 bytes, for a total of 301.
            cuts.CalcReal();
            Assert.Equal(100, cuts[0].Start);
            Assert.Equal(10 * Sec, cuts[0].StartTime.Ticks);
            Assert.Equal(201, cuts[0].fileSizeBytes);
            Assert.Equal(301, cuts.TotalCuttedBytes);
        }

        [Fact]
        public void AreasAndTracksSurviveTheRecordingsXml()
        {
            VideoTrack track = CutTrack();
            // CalcReal runs before the copy so that the cut sizes are set. The 10-20 s cut at
            // 100..199 gives the 100 bytes checked below.
            track.CutList.CalcReal();
            track.FormatList = new VideoFormatList();
            track.FormatList.Add(new VideoFormatArea(AspectRatio.AR_16_9, FramesPerSecond.FPS_50, new Resolution(1280, 720)) { PID = 256, StartTime = new Timestamp(0), EndTime = new Timestamp(Sec) });
            track.AudioTracks = new AudioTrackList();
            AudioFormatList formats = new AudioFormatList();
            formats.Add(Fmt(0, 1, Ac3AudioTrack.Ac3Mode.DD32, Ac3AudioTrack.LfMode.On));
            track.AudioTracks.Add(new Ac3AudioTrack { PID = 258, FormatList = formats });
            track.AudioTracks.Add(new MpegAudioTrack { PID = 257, Layer = 2, Format = MpegAudioTrack.Mp2Format.JointStereo, FormatList = new AudioFormatList() });
            track.OtherTracks = new OtherTrackList();
            track.OtherTracks.Add(new OtherTrack { PID = 300, Active = true, HasPts = true });
            track.ChapterList = new ChapterList();
            track.ChapterList.Add(new Chapter(7, new Timestamp(Sec)) { Name = "Intro", ImageFilename = "intro.png" });

            // Every check below reads the copy, not track, so each list and area has to come
            // through Clone.
            VideoTrack copy = (VideoTrack)track.Clone();

            VideoFormatArea v = copy.FormatList[0];
            // A video format prints as width x height, aspect ratio, then frame rate.
            Assert.Equal("1280x720 16:9 50 fps", v.ToString());
            Assert.Equal(256, v.PID);
            Assert.Equal(100, copy.CutList[0].fileSizeBytes);
            AudioFormatArea a = copy.AudioTracks.Get(258).FormatList[0];
            // The 3/2 mode with LFE on prints as 3/2.1, followed by the two rates given in Fmt.
            Assert.Equal("AC3 3/2.1 448000 / 48000", a.ToString());
            Assert.Equal(TrackType.Ac3Audio, a.AudioType);
            Assert.Equal("Layer 2 Joint Stereo", copy.AudioTracks.Get(257).ToString());
            Assert.True(copy.OtherTracks.Contains(300) && copy.OtherTracks.Get(300).HasPts);
            // Asking for a PID that is not in the list gives null.
            Assert.Null(copy.OtherTracks.Get(301));
            Chapter c = copy.ChapterList[0];
            Assert.Equal("Intro (00:00:01.000)", c.ToString());
            // The chapter's Start is a long, hence 7L in the boxed comparison.
            Assert.Equal(new object[] { 7L, "intro.png" }, new object[] { c.Start, c.ImageFilename });

            // list clones are deep
            OtherTrackList others = (OtherTrackList)copy.OtherTracks.Clone();
            // Changing the cloned list's entry must leave copy's own entry untouched.
            others[0].Active = false;
            Assert.True(copy.OtherTracks[0].Active);
            ChapterList chapters = (ChapterList)copy.ChapterList.Clone();
            chapters[0].Name = "x";
            // Here c is the chapter still held in copy, so it keeps its old name after the cloned
            // list's chapter is renamed.
            Assert.Equal("Intro", c.Name);
            ErrorArea error = new ErrorArea { ErrorStatus = ErrorArea.Status.Ignored };
            error.PidList.Add(256);
            // The error area's copy keeps its status but gets its own PID list. Adding 257 to the
            // copy leaves the original with one entry.
            ErrorArea errorCopy = (ErrorArea)error.Clone();
            errorCopy.PidList.Add(257);
            Assert.Equal(ErrorArea.Status.Ignored, errorCopy.ErrorStatus);
            Assert.Single(error.PidList);
        }

        [Fact]
        public void RecordingsWithoutTimestampSourceOrFormatCompareEqualAndStillShow()
        {
            // Neither recording has a timestamp range. a has an empty format list, and b has none.
            VideoTrack a = new VideoTrack { FilePath = "a.xml", FormatList = new VideoFormatList() }, b = new VideoTrack { FilePath = "b.xml" };
            Assert.Equal(0, a.CompareTo(a));
            Assert.Equal(0, a.CompareTo(b));
            // A recording without a timestamp range is expected to sort before CutTrack's 0-100 s
            // recording.
            Assert.Equal(-1, a.CompareTo(CutTrack()));
            Assert.Equal(0, b.CompareTo2(a));
            a.IsSourceMissing = b.IsSourceMissing = true;
            Assert.Equal(0, a.CompareTo2(b));
            // Against a recording whose source is missing, CutTrack is expected to sort after it.
            Assert.Equal(1, CutTrack().CompareTo2(a));
            a.IsSourceMissing = false;
            // The text form is expected to begin with the file name without its extension,
            // followed by two spaces.
            Assert.StartsWith("a  ", a.ToString());
        }
    }
}
