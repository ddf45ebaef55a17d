/*
 * Exercises the static project model end to end in a fresh temporary folder per test:
 * ProjectManager creates, fills, saves, closes and loads projects, UndoController records and
 * replays states, and VideoTrack and TimestampToPositionDictionary round-trip through their own
 * files. The constructor points Project.ProjectsPath at a new folder so each test's projects land
 * in their own directory. ProjectManager.Current and the undo history stay shared static state,
 * which is why the tests share one collection and most of them begin by calling
 * ProjectManager.New. Recording writes dummy recordings of a fixed size that the tests add as
 * tracks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using TORBENIX.Basics;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using Xunit;

namespace TORBENIX.Tests
{
    // ProjectManager, Context and UndoController are static: tests that use them share this collection
    [Collection("ProjectManager")]
    public class ModelTests
    {
        /// <summary>
        /// xUnit builds a new ModelTests for every test, so every test gets its own folder.
        /// </summary>
        readonly string dir;

        public ModelTests()
        {
            // The GUID in N format has no dashes, so the folder name is the prefix followed by 32
            // hex characters.
            dir = Path.Combine(Path.GetTempPath(), "tbx-model-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // ProjectsPath is static, so this assignment redirects every project created
            // afterwards into this instance's folder, until the next test instance assigns it
            // again.
            Project.ProjectsPath = dir;
        }

        /// <summary>
        /// Writes 188 * 4 = 752 bytes, four transport packets' worth, and returns the full path;
        /// the target file size test depends on exactly this size.
        /// </summary>
        string Recording(string name)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, new byte[188 * 4]);
            return path;
        }

        static List<string> Names(Project project)
        {
            // Names are what these tests compare to check track order, so each track is mapped to
            // its Name in list order.
            return project.VideoTracks.ConvertAll(t => t.Name);
        }

        [Fact]
        public void ProjectWithRecordingsAndMenuIsSavedAndLoadedBack()
        {
            // Closes whatever an earlier test left current before the handlers are attached, so
            // the recorded events start with this test's own New.
            ProjectManager.Close();
            List<string> events = new List<string>();
            EventHandler<GenericEventArgs<Project>> loaded = (s, e) => events.Add("loaded " + e.Value.Name);
            EventHandler<GenericEventArgs<Project>> closed = (s, e) => events.Add("closed " + e.Value.Name);
            ProjectManager.ProjectLoaded += loaded;
            ProjectManager.ProjectClosed += closed;
            try
            {
                // New raises ProjectLoaded, which gives the first "loaded My Disc" entry checked
                // below.
                ProjectManager.New("My Disc");
                VideoTrackList added = ProjectManager.AddVideoTracks(new[] { Recording("Tatort.ts"), Recording("News.m2ts") });
                VideoTrack first = added[0];
                first.Title = "Der Fall";
                first.FileSegments.Add(Recording("Tatort_2.ts"));
                MpegAudioTrack audio = new MpegAudioTrack();
                audio.PID = 0x101;
                audio.LanguageCode = "deu";
                audio.FormatList = new AudioFormatList();
                first.AudioTracks.Add(audio);
                Chapter chapter = new Chapter(0, new Timestamp(90000));
                chapter.Name = "Anfang";
                first.ChapterList.Add(chapter);
                DiskMenu menu = new DiskMenu();
                menu.Name = "Main";
                ProjectManager.Current.DiskMenus.Add(menu);
                // A second recording with the same file name, placed in another folder: after the
                // reload its track must carry a "(2)" suffix while keeping its own path.
                string same = Path.Combine(dir, "other", "Tatort.ts");
                Directory.CreateDirectory(Path.GetDirectoryName(same));
                File.WriteAllBytes(same, new byte[188]);
                ProjectManager.AddVideoTrack(same);

                ProjectManager.Save();
                ProjectManager.Close();
                Assert.Null(ProjectManager.Current);
                Assert.True(ProjectManager.CheckProjectExists("My Disc"));
                // In the project folder name the space becomes an underscore, and each track is
                // stored as an XML file named after its recording.
                Assert.True(File.Exists(Path.Combine(Path.Combine(dir, "My_Disc"), "Tatort.xml")));

                Project project = ProjectManager.Load("My Disc");
                Assert.Same(project, ProjectManager.Current);
                // Track names are the file names without extension, kept in insertion order; the
                // duplicate name gets " (2)".
                Assert.Equal(new[] { "Tatort", "News", "Tatort (2)" }, Names(project));
                Assert.Equal(same, project.VideoTracks[2].FileSegments[0]);
                VideoTrack track = project.VideoTracks[0];
                Assert.Equal("Der Fall", track.Title);
                Assert.Equal(2, track.FileSegments.Count);
                // The .m2ts recording is expected to load with the M2TS packet size.
                Assert.Equal(PacketSize.M2TS, project.VideoTracks[1].PacketSize);
                Assert.Equal("deu", track.AudioTracks[0].LanguageCode);
                Assert.IsType<MpegAudioTrack>(track.AudioTracks[0]);
                Assert.Equal("Anfang", track.ChapterList[0].Name);
                Assert.Equal("Main", project.DiskMenus[0].Name);
                // New, Close and Load each raise one event, in that order.
                Assert.Equal(new[] { "loaded My Disc", "closed My Disc", "loaded My Disc" }, events);

                // a loaded project clones with its recordings and startup menu
                Project copy = (Project)project.Clone2();
                // Clone2 copies deeply: the tracks are new objects but carry the same names.
                Assert.NotSame(project.VideoTracks[0], copy.VideoTracks[0]);
                Assert.Equal(Names(project), Names(copy));
                Assert.Equal("Main", copy.DiskMenus.StartupMenu.Name);
            }
            finally
            {
                // The handlers are removed in finally because the events are static and would
                // otherwise keep adding to this test's list during later tests.
                ProjectManager.ProjectLoaded -= loaded;
                ProjectManager.ProjectClosed -= closed;
            }
        }

        [Fact]
        public void UndoAndRedoRestoreTheProjectStates()
        {
            ProjectManager.New("Undo");
            // A fresh project starts with an empty undo list.
            Assert.False(UndoController.CanUndo);
            ProjectManager.AddVideoTrack(Recording("a.ts"));
            Assert.True(UndoController.CanUndo);
            Assert.True(UndoController.Dirty);

            UndoController.Undo();
            Assert.Empty(ProjectManager.Current.VideoTracks);
            Assert.False(UndoController.CanUndo);
            Assert.True(UndoController.CanRedo);
            UndoController.Redo();
            // Redo brings back exactly the addition that was undone.
            Assert.Equal(new[] { "a" }, Names(ProjectManager.Current));
            Assert.False(UndoController.CanRedo);

            // a save makes it clean; the next change starts a new undo list
            ProjectManager.Save();
            Assert.False(UndoController.Dirty);
            ProjectManager.AddVideoTrack(Recording("b.ts"));
            // The undo removes b again and leaves only a; that single track matters for the count
            // at the end.
            UndoController.Undo();
            Assert.False(UndoController.CanUndo);

            // changes of the same token make one state; at most MAX_UNDO states
            UndoController.Snapshot("title");
            UndoController.Snapshot("title");
            // Two snapshots under the same token merge into one state, so only one undo is
            // possible.
            Assert.Equal(1, UndoAll());
            // Seven additions make 1 + 7 = 8 tracks, but only five undo states are kept, so
            // undoing everything stops at 8 - 5 = 3 tracks.
            for (int i = 0; i < 7; i++)
                ProjectManager.AddVideoTrack(Recording("c" + i + ".ts"));
            Assert.Equal(5, UndoAll());
            Assert.Equal(3, ProjectManager.Current.VideoTracks.Count);
        }

        /// <summary>
        /// Undoes until nothing is left to undo and returns how many steps that took.
        /// </summary>
        static int UndoAll()
        {
            int undos = 0;
            for (; UndoController.CanUndo; undos++)
                UndoController.Undo();
            return undos;
        }

        [Fact]
        public void DeleteReorderAndSortChangeTheListAndSaveKeepsIt()
        {
            ProjectManager.New("Order");
            VideoTrackList t = ProjectManager.AddVideoTracks(new[] { Recording("a.ts"), Recording("b.ts"), Recording("c.ts") });
            // Gives the tracks distinct LastPts values of 100, 200 and 300 before the sort.
            for (int i = 0; i < 3; i++)
                t[i].LastPts = new Timestamp(100 * (i + 1));
            int changes = 0;
            EventHandler<GenericEventArgs<Project>> changed = (s, e) => changes++;
            ProjectManager.ProjectChanged += changed;
            // Reordering a and c in the list a, b, c yields c, b, a.
            ProjectManager.ReorderTracks(t[0], t[2]);
            Assert.Equal(new[] { "c", "b", "a" }, Names(ProjectManager.Current));
            ProjectManager.DeleteVideoTrack(t[1]);
            Assert.Equal(new[] { "c", "a" }, Names(ProjectManager.Current));
            ProjectManager.SortRecordings(ProjectManager.Current.VideoTracks);
            ProjectManager.ProjectChanged -= changed;
            Assert.Equal(new[] { "a", "c" }, Names(ProjectManager.Current));
            // One ProjectChanged each for the reorder, the delete and the sort; the handler is
            // removed before Save and Load, so those are not counted.
            Assert.Equal(3, changes);

            ProjectManager.Save();
            // Load reads the sorted order back from disk.
            Assert.Equal(new[] { "a", "c" }, Names(ProjectManager.Load("Order")));
        }

        [Fact]
        public void MissingProjectsAndRecordingsTakeTheErrorPaths()
        {
            Assert.False(ProjectManager.CheckProjectExists("Nothing"));
            // Loading a project whose folder does not exist surfaces as an IOException or one of
            // its subclasses.
            Assert.ThrowsAny<IOException>(() => ProjectManager.Load("Nothing"));

            ProjectManager.New("Lost");
            // A path with no file behind it is still added, but flagged as missing and left
            // unscanned.
            VideoTrack gone = ProjectManager.AddVideoTrack(Path.Combine(dir, "never.ts"));
            Assert.True(gone.IsSourceMissing);
            Assert.False(gone.Scanned);

            ProjectManager.AddVideoTrack(Recording("kept.ts"));
            ProjectManager.Save();
            // Deleting the saved XML of the second track makes that track load as a missing
            // source, and its ToString then reports it as uninitialized.
            File.Delete(Path.Combine(Path.Combine(dir, "Lost"), "kept.xml"));
            VideoTrack lost = ProjectManager.Load("Lost").VideoTracks[1];
            Assert.True(lost.IsSourceMissing);
            Assert.Equal("kept - uninitialized", lost.ToString());
        }

        [Fact]
        public void AFailedAutosaveLeavesTheProjectItselfCurrent()
        {
            Project project = ProjectManager.New("Auto");
            ProjectManager.AddVideoTrack(Recording("auto.ts"));
            // A file placed at the path of the project folder makes the autosave fail with an
            // IOException.
            File.WriteAllText(Path.Combine(dir, "Auto"), "");   // a file where the project's folder goes
            Assert.ThrowsAny<IOException>(() => ProjectManager.SaveAuto());
            // The failure must neither replace nor clear the current project.
            Assert.Same(project, ProjectManager.Current);
        }

        [Fact]
        public void TargetFileSizeLeavesTheCutsOutInWholeSectors()
        {
            ProjectManager.New("Size");
            VideoTrack track = ProjectManager.AddVideoTrack(Recording("s1.ts"));
            track.FileSegments.Add(Recording("s2.ts"));
            // Two recordings of 752 bytes each total 1504 bytes, which the expected 2048 covers as
            // one whole sector.
            Assert.Equal(2048, track.CalculateTargetFileSizeForAllFiles());
            CutArea cut = new CutArea();
            // A cut covering one recording's 752 bytes leaves 1504 - 752 = 752 bytes, which still
            // rounds up to one 2048-byte sector.
            cut.fileSizeBytes = 752;
            track.CutList.Add(cut);
            Assert.Equal(2048, track.CalculateTargetFileSizeForAllFiles());
        }

        static string Xml(VideoTrack track)
        {
            StringWriter writer = new StringWriter();
            // Serializing both objects with XmlSerializer lets a single string comparison check
            // every serialized property.
            new XmlSerializer(typeof(VideoTrack)).Serialize(writer, track);
            return writer.ToString();
        }

        [Fact]
        public void RecordingFilesAndTimestampMapRoundTrip()
        {
            ProjectManager.New("Data");
            VideoTrack track = ProjectManager.AddVideoTrack(Recording("rec.ts"));
            track.Description = "Krimi";
            track.PcrPID = 0x100;
            track.FirstPts = new Timestamp(900);
            track.LastPts = new Timestamp(90900);
            track.AR = AspectRatio.AR_16_9;
            track.Duration = 1000.5;
            track.AutoChapterMode = VideoTrack.AutoChapterType.Min05;
            track.Key = "k1";
            // Creates the folder of FilePath so that Save has somewhere to write.
            Directory.CreateDirectory(Path.GetDirectoryName(track.FilePath));
            track.Save();

            VideoTrack loaded = VideoTrack.Load(track.FilePath);
            Assert.Equal(Xml(track), Xml(loaded));
            // Clone must carry over FilePath and Key as well as the serialized data.
            VideoTrack clone = (VideoTrack)track.Clone();
            Assert.Equal(Xml(track), Xml(clone));
            Assert.Equal(track.FilePath, clone.FilePath);
            Assert.Equal("k1", clone.Key);

            TimestampToPositionDictionary map = new TimestampToPositionDictionary();
            map[900] = 0;
            map[90900] = 188L * 1000;
            string file = Path.Combine(dir, "rec.ttp");
            map.Save(file);
            // Assert.Equal compares the two dictionaries entry by entry.
            Assert.Equal(map, TimestampToPositionDictionary.Load(file));
        }
    }
}
