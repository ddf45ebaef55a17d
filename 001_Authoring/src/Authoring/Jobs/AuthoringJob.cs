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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AuthoringJob(List<string> filenames, AuthoringDVD authDVD)
        {
            this.filenames = filenames;
            this.authDVD = authDVD;
            this.folder = authDVD.DiscFolder;
            this.fileName = filenames.Count > 0 ? filenames[0] : null;
            foreach (string name in filenames)
                this.totalSize += new FileInfo(name).Length;
        }

        /// <summary>recording being authored</summary>
        public string FileName
        {
            get { return this.fileName; }
        }

        /// <summary>0..100</summary>
        public int Progress
        {
            get { return this.totalSize == 0 ? 100 : (int)(this.authDVD.BytesWritten * 100 / this.totalSize); }
        }

        /// <summary>Authors all recordings into the disc folder.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Run()
        {
            this.authDVD.Begin();
            foreach (string name in this.filenames)
            {
                this.fileName = name;
                this.authDVD.AddTitle(name);
            }
            this.authDVD.End();
            return this.folder;
        }
    }
}
