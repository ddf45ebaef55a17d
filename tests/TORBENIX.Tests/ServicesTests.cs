/*
 * Tests the support web service client, the cached device list and the authoring preferences
 * against a local SupportServer. Each test instance picks a free loopback port and starts the
 * server there. It also points Help.Helper at fresh program and data folders under a temporary
 * directory and writes the server URL into the program folder's override file, which is how the
 * program finds the service; Dispose stops the server and deletes the folder.
 * DeviceInfoService.Devices is static and reset to null, so the next read fetches the list again.
 * CloseDialogs dismisses the modal dialogs the tested code shows on failures.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using TORBENIX.Basics;
using TORBENIX.Services;
using TORBENIX.Services.SupportV04;
using Xunit;
using Help = TORBENIX.Basics.Help;

namespace TORBENIX.Tests
{
    // The support service stand-in runs on a free loopback port; the program finds it through its override file
    public class ServicesTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "tbx-services-" + Guid.NewGuid().ToString("N"));
        readonly SupportServer.SupportServer server;

        public ServicesTests()
        {
            // Binding to port 0 lets the system pick a free port; the listener is stopped at once
            // so the server can take that port.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // The server answers from the devices.xml file next to the test assembly.
            server = new SupportServer.SupportServer(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.xml"));
            server.Start();
            Help.Helper = new Help(Path.Combine(dir, "program"), Path.Combine(dir, "data"));
            Directory.CreateDirectory(Help.Helper.ProgramDirectory);
            File.WriteAllText(Path.Combine(Help.Helper.ProgramDirectory, "WebserviceUrl_Devicelist.txt"), server.Url + "\n");
            // Clears the static device cache so the first read in a test goes to the server.
            DeviceInfoService.Devices = null;
        }

        public void Dispose()
        {
            server.Stop();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The device list cache file in the data folder.
        /// </summary>
        string Cache { get { return Path.Combine(Help.Helper.DataDirectory, "Funk_devices.xml"); } }

        SupportService Service()
        {
            SupportService s = ServicesHelper.GetService<SupportService>();
            // Sends calls to the local server, whatever URL GetService set.
            s.Url = server.Url;
            return s;
        }

        [Fact]
        public void DeviceListIsFetchedCachedAndReadBackWithoutTheServer()
        {
            // The cache starts out absent, so this read must be answered by the server.
            Assert.False(File.Exists(Cache));
            DeviceInfoService.Device dm = DeviceInfoService.Devices[101];
            Assert.Equal(4, DeviceInfoService.Devices.Count);
            Assert.Equal("Dreambox DM 800 HD", dm.Name);
            Assert.Equal(3, dm.HandlingId);
            Assert.Equal(DeviceInfoService.Device.eCategory.Receiver, dm.Category);
            Assert.Equal(DeviceInfoService.Device.eResolution.HD, dm.Resolution);
            Assert.True(DeviceInfoService.Devices[102].CreateSubDir);
            Assert.Equal("", DeviceInfoService.Devices[104].FileExtension);
            Assert.Equal(4, DeviceInfoService.DevicesTable.Rows.Count);
            Assert.Equal(4, DeviceInfoService.ManufacturerTable.Rows.Count);
            Assert.Equal(5, DeviceInfoService.HandlingTable.Rows.Count);
            Assert.True(File.Exists(Cache));
            // RequestInfo logs each web request; its newest entry must be the device list call to
            // the local server.
            RequestInfo.WebRequestEntry last = RequestInfo.Instance.Requests[RequestInfo.Instance.Requests.Count - 1];
            Assert.Equal(server.Url, last.Uri.ToString());
            Assert.Equal("GetDeviceList", last.Calls[last.Calls.Length - 1].Method);

            // With the server down and the in-memory list cleared, the next read can only be
            // answered from the cache file.
            server.Stop();
            DeviceInfoService.Devices = null;
            Assert.Equal("Kathrein UFS 912", DeviceInfoService.Devices[102].Name);
        }

        [Fact]
        public void AFailedUpdateDoesNotBlockTheNextOne()
        {
            server.Stop();
            // The first failure reaches the caller as a WebException.
            Assert.Throws<WebException>(() => DeviceInfoService.UpdateDeviceData());
            bool failed = false;
            // A second update on another thread must also fail instead of waiting on the first;
            // IsBackground keeps a hung thread from holding the test run open, and the 20-second
            // Join turns a hang into a failed assertion.
            System.Threading.Thread other = new System.Threading.Thread(() => { try { DeviceInfoService.UpdateDeviceData(); } catch (WebException) { failed = true; } }) { IsBackground = true };
            other.Start();
            Assert.True(other.Join(20000));
            Assert.True(failed);
        }

        // Closes the dialog the code shows (the untrusted-answer form or the error message box)
        static bool CloseDialogs(Action action)
        {
            bool shown = false;
            // A Windows Forms timer ticks through this thread's message loop, which a modal dialog
            // keeps running, so the handler still runs while the action waits inside the dialog.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate {
                // Closes at most one matching dialog per tick, sets its result to Cancel and
                // records that a dialog was shown.
                foreach (Form f in Application.OpenForms) if (f is UntrustedErrorForm || f.GetType().Name == "MessageBoxForm") { shown = true; f.DialogResult = DialogResult.Cancel; f.Close(); break; }
            };
            timer.Start();
            // The timer is stopped even if the action throws.
            try { action(); } finally { timer.Stop(); }
            return shown;
        }

        [Theory]
        [InlineData(200)]
        [InlineData(201)]
        [InlineData(998)]
        [InlineData(100)]
        public void AnswerCodesGoThroughTheirBranchAndLeaveTheListEmpty(int code)
        {
            // The server answers every call with this code.
            server.Code = code;
            int password = 0, newPassword = 0;
            EventHandler p = delegate { password++; }, n = delegate { newPassword++; };
            ServicesHelper.ForceEnterPassword += p;
            ServicesHelper.RequestNewPassword += n;
            // For every code the device list read yields null; each branch is counted either by
            // its event handler or by the dialog.
            bool dialog = CloseDialogs(() => Assert.Null(DeviceInfoService.Devices));
            ServicesHelper.ForceEnterPassword -= p;
            ServicesHelper.RequestNewPassword -= n;
            // Code 200 asks for the password once, 201 asks for a new password once, and 998 and
            // 100 show a dialog instead.
            Assert.Equal(code == 200 ? 1 : 0, password);
            Assert.Equal(code == 201 ? 1 : 0, newPassword);
            Assert.Equal(code == 998 || code == 100, dialog);
            // No failed answer writes the cache file.
            Assert.False(File.Exists(Cache));
        }

        [Fact]
        public void LicenceOperationsAreRefusedAndOthersFault()
        {
            SupportService s = Service();
            // The licence request returns a single entry that has no key.
            LicenceResponse[] licences = s.GetLicence(MetaDataService.Guid, 1, 5, "secret");
            Assert.Single(licences);
            Assert.Null(licences[0].LicenceKey);
            // The answer to SelectLicence fails CheckResponseInfo, and a dialog is shown.
            Assert.True(CloseDialogs(() => Assert.False(ServicesHelper.CheckResponseInfo(s.SelectLicence(MetaDataService.Guid, 1, 5, "secret", "pc", 1, 1)))));
            Assert.NotEqual(0, licences[0].Response.Code);
            // Calls the server does not answer normally come back as SOAP faults.
            Assert.Throws<SoapException>(() => s.GetFtpSettings(MetaDataService.Guid, 1));
        }

        [Fact]
        public void AsyncCallCompletesWithTheAnswer()
        {
            SupportService s = Service();
            GetDeviceListCompletedEventArgs result = null;
            s.GetDeviceListCompleted += (o, e) => result = e;
            // The result arrives through GetDeviceListCompleted, so the message loop has to be
            // pumped while the test waits.
            s.GetDeviceListAsync(MetaDataService.Guid, 1, DeviceType.All, LanguageCode.de);
            // Pumps for up to 100 × 50 ms = 5 seconds before checking the result.
            for (int i = 0; i < 100 && result == null; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
            Assert.Equal(0, result.Result.Response.Code);
            Assert.Contains("Dreambox DM 800 HD", result.Result.Xml);
        }

        [Fact]
        public void ErrorMessagesPreferGermanThenTheFirstText()
        {
            Assert.True(ServicesHelper.TestService());
            ResponseInfo info = new ResponseInfo { Code = 0, Message = "Done" };
            // For code 0 the plain Message is returned.
            Assert.Equal("Done", ServicesHelper.GetErrorMessage(info));
            info.Code = 300;
            info.Languages = new[] { "en-GB", "de-DE" };
            info.Messages = new[] { "Failed", "Fehler" };
            // For any other code the German message is chosen even though it is listed second.
            Assert.Equal("Fehler", ServicesHelper.GetErrorMessage(info));
            info.Languages = new[] { "en-GB", "fr-FR" };
            // Without a German entry, the first message is used.
            Assert.Equal("Failed", ServicesHelper.GetErrorMessage(info));
            info.Languages = info.Messages = new string[0];
            // With no messages at all, a fixed fallback text comes back.
            Assert.Equal("Not found error!", ServicesHelper.GetErrorMessage(info));
        }

        [Fact]
        public void PreferencesKeepEveryValueAndStartFromTheSectionDefaults()
        {
            // The test host's exe configuration file, which may hold the Authoring section left by
            // an earlier run.
            string file = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).FilePath;
            if (File.Exists(file))
            {
                System.Xml.XmlDocument x = new System.Xml.XmlDocument();
                x.Load(file);
                // Removing both the Authoring element and its section declaration makes the next
                // AuthoringPreferences start from the defaults checked below.
                foreach (System.Xml.XmlNode n in x.SelectNodes("//Authoring|//section[@name='Authoring']")) n.ParentNode.RemoveChild(n);
                x.Save(file);
            }
            AuthoringPreferences p = new AuthoringPreferences();
            Assert.Equal(3, p.WriterInterface);
            Assert.True(p.M2tsNewAudioPacketize && p.ConsistentAr && p.PatchAc3);
            Assert.False(p.ErrorWriterDevice || p.ReduceWriteSpeed || p.RemoveH264Filler || p.KeepSubtitle);
            Assert.Equal(0, p.AutoChapterIndex + p.BdAuthorModeIndex);

            p.OutputFolder = "/out"; p.TemporaryFolder = "/tmp/x"; p.LayoutsFolder = "/layouts"; p.GalleriesFolder = "/gal";
            p.StylesFolder = "/styles"; p.WriterDevice = "rec1"; p.ErrorWriterDevice = true; p.WriterInterface = 1;
            p.ReduceWriteSpeed = true; p.RemoveH264Filler = true; p.M2tsNewAudioPacketize = false; p.KeepSubtitle = true;
            p.ConsistentAr = false; p.PatchAc3 = false; p.AutoChapterIndex = 2; p.BdAuthorModeIndex = 1;
            // Every property is given a non-default value before the save, so the reload shows
            // that each one was stored.
            p.Save();

            // A new instance reads the values back from the configuration file.
            AuthoringPreferences q = new AuthoringPreferences();
            Assert.Equal(new object[] { "/out", "/tmp/x", "/layouts", "/gal", "/styles", "rec1", true, 1, true, true, false, true, false, false, 2, 1 },
                new object[] { q.OutputFolder, q.TemporaryFolder, q.LayoutsFolder, q.GalleriesFolder, q.StylesFolder, q.WriterDevice, q.ErrorWriterDevice,
                    q.WriterInterface, q.ReduceWriteSpeed, q.RemoveH264Filler, q.M2tsNewAudioPacketize, q.KeepSubtitle, q.ConsistentAr, q.PatchAc3,
                    q.AutoChapterIndex, q.BdAuthorModeIndex });
            // The derived folders come from the stored base folders: Buttons and Backgrounds under
            // GalleriesFolder, and the selected layout under LayoutsFolder.
            q.SelectedLayout = "Blue";
            Assert.Equal(Path.Combine("/gal", "Buttons"), q.ButtonGalleryFolder);
            Assert.Equal(Path.Combine("/gal", "Backgrounds"), q.BackgroundGalleryFolder);
            Assert.Equal(Path.Combine("/layouts", "Blue"), q.SelectedLayoutFolder);
        }
    }
}
