using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TORBENIX.Authoring;

namespace TORBENIX.Authoring.Jobs
{
    internal class AuthoringJob
    {
        private string fileName;
        private string folder;
        private long totalSize;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AuthoringJob(List<string> filenames, AuthoringDVD authDVD)
        {
        }
    }
}
