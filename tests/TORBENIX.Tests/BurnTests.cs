/*
 * Tests for the burner interfaces (the burner SDK writer, the ImgBurn writer and the DVD shrink
 * add-on), run against folder-based virtual recorders. For each test the constructor makes a fresh
 * temporary folder with the recorders rec1 and rec2 and points TORBENIX_RECORDERS at it. It also
 * builds two small DVD folders and saves rec1 as the writer device. Dispose clears the variable
 * and deletes everything. Discs and images are checked by reading them back as ISO 9660 and
 * comparing the VOB file's text. Some tests change TORBENIX_RECORDERS while they run, so the class
 * shares an xUnit collection and its tests do not run at the same time as the others in it.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DiscUtils.Iso9660;
using Microsoft.CSharp;
using DrvBasics;
using TORBENIX.Authoring;
using TORBENIX.Basics;
using TORBENIX.Projects;
using Xunit;

namespace TORBENIX.Tests
{
    // Two virtual recorders (TORBENIX_RECORDERS, process wide: shared with the finalize tests) and DVD folders
    [Collection("ProjectManager")]
    public class BurnTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own GUID-named folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "burn" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// folder is the DVD source the tests burn. project sits where the disk project built from
        /// the name "Burn Test" and the out folder keeps its DVD: WriteImage images it, and once
        /// ImgBurnErrorPaths deletes it, WriteImage has nothing to image.
        /// </summary>
        private readonly string folder, project;

        public BurnTests()
        {
            // Each recorder is a sub folder named after the device. Neither has a disc.iso yet, so
            // both start blank.
            Directory.CreateDirectory(Path.Combine(dir, "rec", "rec1"));
            Directory.CreateDirectory(Path.Combine(dir, "rec", "rec2"));
            // The variable is process wide, so any code that reads it during the test sees these
            // recorders.
            Environment.SetEnvironmentVariable("TORBENIX_RECORDERS", Path.Combine(dir, "rec"));
            folder = MakeDvd(Path.Combine(dir, "dvd"));
            project = MakeDvd(Path.Combine(dir, "out", "Burn_Test"));
            // Stores rec1 as the writer device in the saved preferences before each test.
            AuthoringPreferences prefs = new AuthoringPreferences();
            prefs.WriterDevice = "rec1";
            prefs.Save();
        }

        public void Dispose()
        {
            // Clearing the variable keeps a later test from reading recorders whose folder has
            // just been deleted.
            Environment.SetEnvironmentVariable("TORBENIX_RECORDERS", null);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Builds a minimal VIDEO_TS folder. The VOB's text "recording" is what AssertDvdImage
        /// looks for.
        /// </summary>
        private static string MakeDvd(string path)
        {
            Directory.CreateDirectory(Path.Combine(path, "VIDEO_TS"));
            File.WriteAllText(Path.Combine(path, "VIDEO_TS", "VIDEO_TS.IFO"), "menu");
            File.WriteAllText(Path.Combine(path, "VIDEO_TS", "VTS_01_1.VOB"), "recording");
            return path;
        }

        /// <summary>
        /// This is where recorder r keeps its disc. When the file is absent, the disc is blank.
        /// </summary>
        private string Disc(string r) { return Path.Combine(dir, "rec", r, "disc.iso"); }

        /// <summary>
        /// Opens the image with Joliet names (the true argument) and requires the VOB to come back
        /// with its original text.
        /// </summary>
        private static void AssertDvdImage(string iso)
        {
            using (FileStream fs = File.OpenRead(iso))
            using (StreamReader r = new StreamReader(new CDReader(fs, true).OpenFile("VIDEO_TS\\VTS_01_1.VOB", FileMode.Open)))
                Assert.Equal("recording", r.ReadToEnd());
        }

        /// <summary>
        /// In these tests, format2 behaves as a DVD and format4 as a Blu-ray (see the erase checks
        /// in ImgBurnListsWritesReportsAndErases).
        /// </summary>
        private DiskProject NewDiskProject(DiskProject.Type type)
        {
            return new DiskProject(new Project { Name = "Burn Test" }, Path.Combine(dir, "out"), Path.Combine(dir, "tmp"), type);
        }

        private WriterInterfaceImgBurnIntern NewImgBurn(DiskProject.Type type)
        {
            return new WriterInterfaceImgBurnIntern { DiskProject = NewDiskProject(type), SelectedDevice = "rec1" };
        }

        [Fact]
        public void SdkWriterListsWritesReportsAndErases()
        {
            WriterInterfacePoint w = new WriterInterfacePoint();
            Assert.True(w.Setup());
            // The devices are the recorder folder names in ordinal order.
            Assert.Equal(new List<string> { "rec1", "rec2" }, w.Devices);
            w.SelectedDevice = "rec2";
            Assert.Equal("blank", w.GetMediaInfo().Status);

            // Writing a folder builds an ISO of it as rec2's disc file.
            Assert.True(w.Write(folder, IntPtr.Zero));
            AssertDvdImage(Disc("rec2"));
            Assert.Equal(100, w.GetProgress().Progress);
            MediaInfo mi = w.GetMediaInfo();
            Assert.Equal("written", mi.Status);
            // The reported media size is the disc file's length.
            Assert.Equal(new FileInfo(Disc("rec2")).Length, mi.Size);
            Assert.True(w.EraseDisk(IntPtr.Zero));
            Assert.Equal("blank", w.GetMediaInfo().Status);

            string iso = Path.Combine(dir, "dvd.iso"), bd = Path.Combine(dir, "bd.iso");
            Assert.True(w.CreateDvdImage(folder, iso, IntPtr.Zero));
            AssertDvdImage(iso);
            Assert.True(w.CreateBdImage(folder, bd, IntPtr.Zero));
            AssertDvdImage(bd);
            // WriteImage puts the image on the disc byte for byte.
            Assert.True(w.WriteImage(iso, IntPtr.Zero));
            Assert.Equal(File.ReadAllBytes(iso), File.ReadAllBytes(Disc("rec2")));
            Assert.True(w.EraseDiskFull(IntPtr.Zero));
            Assert.False(File.Exists(Disc("rec2")));
        }

        [Fact]
        public void SdkWriterReportsALargeDiscAndErasesItWithoutAnEarlierWrite()
        {
            // 3L << 30 is 3221225472 bytes, above int.MaxValue, so the size has to stay 64-bit all
            // the way to MediaInfo. SetLength sets the size without writing the data.
            using (FileStream fs = File.Create(Disc("rec1")))
                fs.SetLength(3L << 30);
            WriterInterfacePoint w = new WriterInterfacePoint();
            // Setup is not called here, unlike the other SDK tests.
            w.SelectedDevice = w.Devices[0];
            Assert.Equal(3L << 30, w.GetMediaInfo().Size);
            Assert.True(w.EraseDisk(IntPtr.Zero));
            Assert.False(File.Exists(Disc("rec1")));
        }

        [Fact]
        public void SdkWriterErrorsGoToTheErrorList()
        {
            WriterInterfacePoint w = new WriterInterfacePoint();
            w.Setup();
            w.SelectedDevice = w.Devices[0];
            // A missing source folder fails the write and appends its error code to the shared
            // error list.
            Assert.False(w.Write(Path.Combine(dir, "missing"), IntPtr.Zero));
            Assert.Equal(3, WriterInterfacePoint.WriterErrorList().Last()); // avErrPathNotFound
            // The device list is read anew on each call, so pointing the variable at a missing
            // folder empties it at once.
            Environment.SetEnvironmentVariable("TORBENIX_RECORDERS", Path.Combine(dir, "none"));
            Assert.Empty(w.Devices);
            Assert.False(w.Write(folder, IntPtr.Zero));
            Assert.Equal(2, WriterInterfacePoint.WriterErrorList().Last()); // avErrNoDevice
            // With no device, there is no media information, only null.
            Assert.Null(w.GetMediaInfo());
        }

        [Fact]
        public void SdkWriterAbortStopsWriting()
        {
            WriterInterfacePoint w = new WriterInterfacePoint();
            w.Setup();
            w.SelectedDevice = w.Devices[0];
            // The write runs on a worker task so that Abort can be called while it is copying.
            Task<bool> write = Task.Run(() => w.Write(folder, IntPtr.Zero));
            while (w.GetProgress().Progress < 10 && !write.IsCompleted) Thread.Sleep(20);
            w.Abort();
            Assert.False(write.Result);
            Assert.Equal(4, WriterInterfacePoint.WriterErrorList().Last()); // avErrAborted
            // An aborted write leaves no partial disc file behind.
            Assert.False(File.Exists(Disc("rec1")));
        }

        [Fact]
        public void ImgBurnListsWritesReportsAndErases()
        {
            WriterInterfaceImgBurnIntern w = NewImgBurn(DiskProject.Type.format2);
            Assert.True(w.IsInstalled);
            Assert.Equal(new List<string> { "rec1", "rec2" }, w.Devices);
            Assert.Equal("blank", w.GetMediaInfo().Status);
            Assert.True(w.Write(folder, IntPtr.Zero));
            AssertDvdImage(Disc("rec1"));
            Assert.Equal(new FileInfo(Disc("rec1")).Length, w.GetMediaInfo().Size);

            string iso = Path.Combine(dir, "image.iso"), dvd = Path.Combine(dir, "dvd.iso"), bd = Path.Combine(dir, "bd.iso");
            // Removing rec1's disc makes the check after WriteImage show a freshly written disc.
            File.Delete(Disc("rec1"));
            // The image path does not exist yet: WriteImage is expected to create the image there
            // and write it to rec1.
            Assert.True(w.WriteImage(iso, IntPtr.Zero));
            AssertDvdImage(iso);
            AssertDvdImage(Disc("rec1"));
            Assert.True(w.CreateDvdImage(folder, dvd, IntPtr.Zero));
            AssertDvdImage(dvd);
            Assert.True(w.CreateBdImage(folder, bd, IntPtr.Zero));
            AssertDvdImage(bd);

            // a DVD is not erased by ImgBurn, a Blu-ray is
            Assert.False(w.EraseDisk());
            Assert.Equal("written", w.GetMediaInfo().Status);
            w.DiskProject = NewDiskProject(DiskProject.Type.format4);
            Assert.True(w.EraseDisk(IntPtr.Zero));
            Assert.Equal("blank", w.GetMediaInfo().Status);
        }

        [Fact]
        public void ImgBurnWritesTheImagesOfAFactoryCompatibleBluRay()
        {
            WriterInterfaceImgBurnIntern w = NewImgBurn(DiskProject.Type.format4);
            // The flag makes WriteDVD produce two images inside the Blu-ray folder, isoBd.iso and
            // isoMeta.iso.
            w.DiskProject.BlueRayIsFactoryCompatibel = true;
            string bd = Path.Combine(dir, "bd");
            Directory.CreateDirectory(Path.Combine(bd, "BDMV"));
            File.WriteAllText(Path.Combine(bd, "BDMV", "index.bdmv"), "index");
            File.WriteAllText(Path.Combine(bd, "info.txt"), "meta");
            Assert.True(w.WriteDVD(bd, IntPtr.Zero));
            Assert.True(File.Exists(Path.Combine(bd, "isoBd.iso")));
            // both images are written in turn, the last one stays on the disc
            Assert.Equal(File.ReadAllBytes(Path.Combine(bd, "isoMeta.iso")), File.ReadAllBytes(Disc("rec1")));
        }

        [Fact]
        public void ImgBurnAbortStopsTheRunningImgBurn()
        {
            WriterInterfaceImgBurnIntern w = NewImgBurn(DiskProject.Type.format4);
            string bd = Path.Combine(dir, "bd.iso");
            Task<bool> build = Task.Run(() => w.CreateBdImage(folder, bd, IntPtr.Zero));
            while (Process.GetProcessesByName("ImgBurn").Length == 0 && !build.IsCompleted) Thread.Sleep(20);
            w.Abort();
            Assert.False(build.Result);
            // The aborted build leaves no image file.
            Assert.False(File.Exists(bd));
        }

        [Fact]
        public void ImgBurnErrorPaths()
        {
            WriterInterfaceImgBurnIntern w = NewImgBurn(DiskProject.Type.format2);
            // Both a missing folder and an empty path are expected to throw MissingMemberException
            // rather than return false.
            Assert.Throws<MissingMemberException>(() => w.Write(Path.Combine(dir, "missing"), IntPtr.Zero));
            Assert.Throws<MissingMemberException>(() => w.Write("", IntPtr.Zero));
            Environment.SetEnvironmentVariable("TORBENIX_RECORDERS", Path.Combine(dir, "none"));
            // Reading Devices with no recorders throws LogError, and its message is expected to be
            // in the log file too.
            LogError e = Assert.Throws<LogError>(() => w.Devices);
            Assert.Contains(e.Message, File.ReadAllText(LogWriter.LogFile));
            // nothing to make the image of: no image, nothing written
            Directory.Delete(project, true);
            Assert.False(w.WriteImage(Path.Combine(dir, "image.iso"), IntPtr.Zero));
            Assert.False(File.Exists(Path.Combine(dir, "image.iso")));
        }

        // Compress finds its add-on beside the running program: run it from a program in the output folder
        [Fact]
        public void CompressCopiesTheDvdAndStaysDemo()
        {
            // The probe is compiled into the output folder so that Compress looks for its add-on
            // beside it.
            string bin = AppDomain.CurrentDomain.BaseDirectory, probe = Path.Combine(bin, "CompressProbe.exe");
            CompilerResults cr = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters(new[] { Path.Combine(bin, "TORBENIX.exe"), "System.Windows.Forms.dll" }, probe) { GenerateExecutable = true },
                "class P { static void Main(string[] a) { var c = new TORBENIX.Authoring.Compress(); System.Console.WriteLine(c.IsInstalled + \" \" + c.IsFullversion);"
                + " c.CompressDisk(a[0], a[1], 4480); c.ShowDemoScreen(); } }");
            Assert.Empty(cr.Errors);
            string dest = Path.Combine(dir, "shrunk");
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + probe + "\" \"" + Path.Combine(folder, "VIDEO_TS") + "\" \"" + dest + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
            {
                Assert.Equal("True False", p.StandardOutput.ReadLine());
                p.WaitForExit();
                // The probe exits normally, so showing the demo notice does not wait for it to be
                // closed.
                Assert.Equal(0, p.ExitCode);
            }
            // The VIDEO_TS contents are expected directly inside dest.
            Assert.Equal("recording", File.ReadAllText(Path.Combine(dest, "VTS_01_1.VOB")));

            // the demo notice stays until it is closed
            Process demo = null;
            // Polls for up to 100 times 50 ms, about 5 s. In /proc cmdline, arguments are
            // separated by NUL bytes, so this matches compress.exe with -demo as the next
            // argument.
            for (int i = 0; i < 100 && demo == null; i++, Thread.Sleep(50))
                demo = Process.GetProcesses().FirstOrDefault(p => CommandLine(p).Contains("compress.exe\0-demo"));
            Assert.NotNull(demo);
            // The notice waits for the user, so the test kills its process.
            demo.Kill();
        }

        private static string CommandLine(Process p)
        {
            // A process that ends between listing and reading gives an IOException, which is
            // treated as an empty command line.
            try { return File.ReadAllText("/proc/" + p.Id + "/cmdline"); }
            catch (IOException) { return ""; }
        }
    }
}
