/*
 * Drives the finalize dialog from end to end inside a per-test temp folder. That folder holds one
 * recorder directory announced through the TORBENIX_RECORDERS variable, a projects folder, and
 * saved preferences whose output and temporary folders point inside it. Each test builds a project
 * from random-byte recordings, opens the form and clicks a button. It then pumps messages until
 * the form's timer stops and checks the status label, the error log, and files read back from ISO
 * images with DiscUtils. The constructor and Dispose bracket every test, because xUnit creates a
 * new instance for each one.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DiscUtils.Iso9660;
using TORBENIX.Authoring;
using TORBENIX.Basics;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using Xunit;

// the tests share static state (the current project, the recorders, the preferences): they run one by one
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TORBENIX.Tests
{
    // The finalize dialog as the user drives it: a project with recordings and a menu, one virtual recorder.
    [Collection("ProjectManager")]
    public class FinalizeTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each instance has its own folder
        /// name.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "fin" + Guid.NewGuid().ToString("N"));
        private FinalizeForm form;

        public FinalizeTests()
        {
            // Burner1 is the only folder under rec, so the form finds exactly one recorder.
            Directory.CreateDirectory(Path.Combine(dir, "rec", "Burner1"));
            Environment.SetEnvironmentVariable("TORBENIX_RECORDERS", Path.Combine(dir, "rec"));
            Project.ProjectsPath = Path.Combine(dir, "projects");
            // Preferences are saved, not just set, so the form reads these folders when it loads
            // them.
            AuthoringPreferences preferences = new AuthoringPreferences();
            preferences.OutputFolder = Path.Combine(dir, "out");
            preferences.TemporaryFolder = Path.Combine(dir, "tmp");
            preferences.WriterInterface = 3;   // the burner SDK
            preferences.Save();
        }

        public void Dispose()
        {
            // form is still null when a test never opened the dialog.
            if (form != null)
                form.Dispose();
            // Clears the recorder variable and closes the project before deleting the folder, so
            // the next test starts with no recorders or project and no files are still held open.
            Environment.SetEnvironmentVariable("TORBENIX_RECORDERS", null);
            ProjectManager.Close();
            Directory.Delete(dir, true);
        }

        private string Recording(string name, int size)
        {
            string file = Path.Combine(dir, "src", name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            byte[] data = new byte[size];
            // Seeding with the size makes the contents repeatable for a given size.
            new Random(size).NextBytes(data);
            File.WriteAllBytes(file, data);
            return file;
        }

        private Project NewProject(Project.DiscType type, int size)
        {
            Project project = ProjectManager.New("Finalize Test");
            project.DiscFromat = type;
            // The second recording is half the size of the first, so the tests can tell the two
            // titles apart by length.
            ProjectManager.AddVideoTracks(new[] { Recording("first.ts", size), Recording("second.ts", size / 2) });
            project.DiskMenus.Add(new DiskMenu { Name = "Main" });
            return project;
        }

        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// The three properties read private fields of the open form: the status text, the error
        /// log text and the DiskProject it runs.
        /// </summary>
        private string Status { get { return Field<Label>(form, "statusText").Text; } }
        private string ErrorLog { get { return Field<Label>(form, "labelErrorLog").Text; } }
        private DiskProject Disk { get { return Field<DiskProject>(form, "diskProject"); } }

        private void Open()
        {
            form = new FinalizeForm();
            // DoEvents after Show lets the form finish loading, including its recorder info,
            // before the test reads it.
            form.Show();
            Application.DoEvents();
        }

        // clicks the button and pumps the window until the status shows the end (or, with until, that text)
        private void Click(string button, string until = null)
        {
            // The click starts the work; the loop then waits while the form's timer is running.
            Field<Button>(form, button).PerformClick();
            System.Windows.Forms.Timer timer = Field<System.Windows.Forms.Timer>(form, "finalizeFormTimer");
            // Waits at most 1500 rounds of 20 ms, about 30 seconds. It stops early once the timer
            // is off, or once the status starts with until. If the timer is already off after the
            // click, it does not wait.
            for (int i = 0; i < 1500 && timer.Enabled && (until == null || !Status.StartsWith(until)); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static byte[] Read(string iso, string path)
        {
            // Opens the ISO with Joliet names enabled and copies one file's full contents into
            // memory; paths use backslashes.
            using (FileStream fs = File.OpenRead(iso))
            using (Stream s = new CDReader(fs, true).OpenFile(path, FileMode.Open))
            using (MemoryStream m = new MemoryStream())
            {
                s.CopyTo(m);
                return m.ToArray();
            }
        }

        [Fact]
        public void WriteDiscAuthorsBothRecordingsIntoVideoTsAndWritesThemToTheRecorder()
        {
            NewProject(Project.DiscType.DVD, 300000);
            Open();
            Assert.Contains("Burner1", Field<Label>(form, "labelBurnerInfo").Text);
            Click("buttonWriteDisc");

            Assert.Equal("Done: written to Burner1", Status);
            string disc = Path.Combine(dir, "rec", "Burner1", "disc.iso");
            // Each recording is expected byte for byte as the first VOB of its own title set:
            // first.ts as VTS_01, second.ts as VTS_02.
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "src", "first.ts")), Read(disc, "VIDEO_TS\\VTS_01_1.VOB"));
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "src", "second.ts")), Read(disc, "VIDEO_TS\\VTS_02_1.VOB"));
            // The authored VIDEO_TS also stays in the output folder, under the project name with
            // its space replaced.
            Assert.True(File.Exists(Path.Combine(dir, "out", "Finalize_Test", "VIDEO_TS", "VTS_02_1.VOB")));
        }

        [Fact]
        public void CreateImageOfABluRayProjectLeavesAnIsoOfTheBdmvFolderInTheOutputFolder()
        {
            NewProject(Project.DiscType.BD, 100000);
            Open();
            Click("buttonCreateImage");

            string iso = Path.Combine(dir, "out", "Finalize_Test.iso");
            Assert.Equal("Done: image " + iso, Status);
            // A BD project puts the second recording into BDMV\STREAM\00002.m2ts. Creating an
            // image must not write anything to the recorder.
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "src", "second.ts")), Read(iso, "BDMV\\STREAM\\00002.m2ts"));
            Assert.False(File.Exists(Path.Combine(dir, "rec", "Burner1", "disc.iso")));
        }

        [Fact]
        public void AbortStopsTheWriteAndLeavesTheDiscBlank()
        {
            // Three million bytes make the write last long enough to press Abort while it runs.
            NewProject(Project.DiscType.DVD, 3000000);
            Open();
            // Stops waiting once the status shows the write has started, while the timer still
            // runs.
            Click("buttonWriteDisc", "Write (");
            Assert.True(Field<Button>(form, "buttonAbort").Enabled);
            Click("buttonAbort");

            Assert.Equal("Aborted.", Status);
            Assert.True(Disk.Aborted);
            Assert.False(File.Exists(Path.Combine(dir, "rec", "Burner1", "disc.iso")));
        }

        [Fact]
        public void FailuresReachTheUserWithTheirOwnMessage()
        {
            // no recorder: the writer's own error from its log
            Environment.SetEnvironmentVariable("TORBENIX_RECORDERS", Path.Combine(dir, "none"));
            Project project = NewProject(Project.DiscType.DVD, 1000);
            Open();
            Click("buttonWriteDisc");
            Assert.Equal("Write failed.", Status);
            Assert.Contains("no such device", ErrorLog);

            // a recording whose file is gone stops the authoring
            File.Delete(Path.Combine(dir, "src", "second.ts"));
            Click("buttonCreateImage");
            Assert.Equal("Author failed.", Status);
            Assert.Contains("second.ts", ErrorLog);

            // shrinking needs the DVD shrink add-on beside the program (the test host has none)
            File.WriteAllBytes(Path.Combine(dir, "src", "second.ts"), new byte[10]);
            project.UseCompress = true;
            Click("buttonCreateImage");
            Assert.Equal("Shrink failed.", Status);
            Assert.Contains("not installed", ErrorLog);
        }

        [Fact]
        public void ConvertFirstJoinsARecordingsFilesIntoOneTitleFileOtherwiseEachBecomesAPart()
        {
            Project project = NewProject(Project.DiscType.DVD, 2000);
            string extra = Recording("third.ts", 500);
            ((VideoTrack)project.VideoTracks[0]).FileSegments.Add(extra);
            // Runs the authoring directly, without the form; Run takes the steps as flags.
            DiskProject disk = new DiskProject(project, Path.Combine(dir, "out"), Path.Combine(dir, "tmp"), DiskProject.Type.format2);
            string videoTs = Path.Combine(disk.CombinedProjectFolder, "VIDEO_TS");

            // Without Prepare, each file of a recording becomes its own part: 2000 bytes in
            // VTS_01_1 and the 500-byte extra in VTS_01_2.
            Assert.True(disk.Run(Steps.Author, null, IntPtr.Zero));
            Assert.Equal(500, new FileInfo(Path.Combine(videoTs, "VTS_01_2.VOB")).Length);
            Assert.Equal(2000, new FileInfo(Path.Combine(videoTs, "VTS_01_1.VOB")).Length);

            // With Prepare the files are joined first: 2000 plus 500 gives one 2500-byte VTS_01_1,
            // and VTS_01_2 is gone. Second stays 1000 bytes in VTS_02_1.
            Assert.True(disk.Run(Steps.Prepare | Steps.Author, null, IntPtr.Zero));
            Assert.Equal(2500, new FileInfo(Path.Combine(videoTs, "VTS_01_1.VOB")).Length);
            Assert.False(File.Exists(Path.Combine(videoTs, "VTS_01_2.VOB")));
            Assert.Equal(1000, new FileInfo(Path.Combine(videoTs, "VTS_02_1.VOB")).Length);

            // a recording of the same file name from another folder stays a title of its own
            string same = Path.Combine(dir, "other", "second.ts");
            Directory.CreateDirectory(Path.GetDirectoryName(same));
            File.WriteAllBytes(same, new byte[300]);
            // Same file name, different folder: expected as a third title set of 300 bytes, while
            // second.ts keeps VTS_02.
            ProjectManager.AddVideoTrack(same);
            Assert.True(disk.Run(Steps.Prepare | Steps.Author, null, IntPtr.Zero));
            Assert.Equal(1000, new FileInfo(Path.Combine(videoTs, "VTS_02_1.VOB")).Length);
            Assert.Equal(300, new FileInfo(Path.Combine(videoTs, "VTS_03_1.VOB")).Length);
        }

        [Fact]
        public void CorrectMyProjectRemovesTheRecordingsWhoseFilesAreMissing()
        {
            Project project = NewProject(Project.DiscType.DVD, 1000);
            // Saved before the file is removed, so reloading below shows that the fix was written
            // back.
            ProjectManager.Save();
            File.Delete(Path.Combine(dir, "src", "first.ts"));
            Open();
            Click("buttonFixProject");

            Assert.Equal("1 recording(s) without their file removed.", Status);
            // Only second remains, both in the open project and in the reloaded one.
            Assert.Equal("second", ((VideoTrack)project.VideoTracks[0]).Name);
            Assert.Single(ProjectManager.Load("Finalize Test").VideoTracks);
        }
    }
}
