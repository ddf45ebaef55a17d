using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace TORBENIX.Authoring
{
    public class PreviewMenu : Form
    {
        private IContainer components;
        private string filename;
        private bool widescreen;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PreviewMenu(string filename, bool widescrren)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Instance_FinalExit()
        {
        }
    }
}
