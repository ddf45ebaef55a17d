/*
 * tracks one recording that an AuthoringDVD authors as a title: the constructor sums the sizes of
 * its files and records the AuthoringDVD's BytesWritten, so Progress is the growth of BytesWritten
 * since then against that total. Run hands the file list to AddTitle.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using TORBENIX.Authoring;

namespace TORBENIX.Authoring.Jobs
{
    internal class AuthoringJob
    {
        private string fileName;
        private string folder;
        private long totalSize;
        private List<string> filenames;
        private AuthoringDVD authDVD;
        private long startBytes;

        /// <summary>
        /// One recording (its files in order) to be authored as a title of the disc.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AuthoringJob(List<string> filenames, AuthoringDVD authDVD)
        {
            this.filenames = filenames;
            this.authDVD = authDVD;
            // the first file names the job, so the list must not be empty.
            this.fileName = filenames[0];
            this.folder = authDVD.DiscFolder;
            foreach (string name in filenames)
                this.totalSize += new FileInfo(name).Length;
            this.startBytes = authDVD.BytesWritten;
        }

        /// <summary>0..100</summary>
        public int Progress
        {
            // for example, with 1,000,000 bytes in total and 250,000 written since the start, this
            // gives 25; with no bytes in total it gives 100.
            get { return this.totalSize == 0 ? 100 : (int)((this.authDVD.BytesWritten - this.startBytes) * 100 / this.totalSize); }
        }

        public override string ToString()
        {
            return Path.GetFileName(this.fileName) + " into " + Path.GetFileName(this.folder) + " (" + this.Progress + "%)";
        }

        /// <summary>Authors the recording into the disc folder.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Run()
        {
            this.authDVD.AddTitle(this.filenames);
        }
    }
}
