/*
 * Wraps a native shrink library and the companion compress.exe that reduce an authored DVD folder
 * in size. The constructor looks for CompressTest3.dll beside the executable. Only when the
 * library is present does it run compress.exe with -check and wait for it to exit, so constructing
 * an instance can block. CompressDisk then calls Setup, SetVtsSize and Shrink in that order.
 * DiskProject.Shrink builds one instance, stops unless both IsInstalled and IsFullversion are
 * true, and passes 4480 as the size.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using DvdAuthor.Properties;
using System.IO;
using DrvBasics;
using System.ComponentModel;

namespace TORBENIX.Authoring
{
	public class Compress
	{		
		private string m_workdir;
        private int m_keepSize;
        private string m_pipLangCode;
        private bool m_IsInstalled;
        private bool m_IsFullversion;

        /// <summary>
        /// String arguments to the library are marshalled as ANSI char pointers, so paths are
        /// converted to the system code page.
        /// </summary>
        [DllImport("CompressTest3.dll")]
        private static extern void Shrink([MarshalAs(UnmanagedType.LPStr)]string src, [MarshalAs(UnmanagedType.LPStr)]string dest);

        [DllImport("CompressTest3.dll")]
        private static extern void Setup(int keyframes, [MarshalAs(UnmanagedType.LPStr)]string workdir);

        [DllImport("CompressTest3.dll")]
        private static extern void SetVtsSize(int size, int keepsize);

        [DllImport("CompressTest3.dll")]
        private static extern int GetProgress();

        [DllImport("CompressTest3.dll")]
        private static extern void CancelShrink();

        public bool IsInstalled
        {
            get { return m_IsInstalled; }
            private set { m_IsInstalled = value; }
        }

        public bool IsFullversion
        {
            get { return m_IsFullversion; }
            private set { m_IsFullversion = value; }
        }


        /// <summary>
        /// IsFullversion is only evaluated when the library exists; otherwise it keeps its default
        /// of false.
        /// </summary>
        public Compress()
		{
            if (System.IO.File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + "\\" + "CompressTest3.dll") == false)
            {
                m_IsInstalled = false;
            }
            else
            {
                m_IsFullversion = CheckFullversion();
                m_IsInstalled = true;
            }
		}

        public void CompressDisk(string src, string dest, int size)
        {
            DrvBasics.ProgressForm pf = null;

            try
            {
                m_workdir = CommonVars.BurnerExchangeDir;
                // Setup has to come before SetVtsSize and Shrink; the work directory is read again
                // from CommonVars on every call.
                Setup(0, m_workdir);
                SetVtsSize(size, m_keepSize);
                pf = new DrvBasics.ProgressForm(Strings.Title_it_compress, 100, true);
                pf.Activate();
                pf.Show();
                // Shrink runs on the calling thread, so the progress form is shown only while this
                // blocking call runs.
                Shrink(src, dest);
                pf.Close();
            }
            catch (Win32Exception)
            {
                // A Win32Exception from these steps is rethrown as a NullReferenceException with a
                // fixed message.
                throw new NullReferenceException("Failed to found file compress.exe. While compression files could not be created! Stop!");
            }
        }

        public void ShowDemoScreen()
        {
            // The process is started without waiting, so the demo screen stays open on its own.
            Process pro_compress = new Process();
            ProcessStartInfo pi_compress = new ProcessStartInfo();
            pi_compress.Arguments = "-demo";
            pi_compress.FileName = Application.StartupPath + "\\compress.exe";
            pro_compress.StartInfo = pi_compress;
            pro_compress.Start();
        }

        /// <summary>
        /// With UseShellExecute off, compress.exe is started directly; exit code 1 means full
        /// version and any other code means false.
        /// </summary>
        public bool CheckFullversion()
        {
            Process pro_compress = new Process();
            ProcessStartInfo pi_compress = new ProcessStartInfo();

            pi_compress.FileName = Application.StartupPath + "\\compress.exe";
            pi_compress.Arguments = "-check";
            pi_compress.UseShellExecute = false;
            pro_compress.StartInfo = pi_compress;

            pro_compress.Start();
            pro_compress.WaitForExit();

            return pro_compress.ExitCode == 1 ? true : false;
        }
	}
}
