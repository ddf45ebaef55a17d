using System.Drawing;
using System.Runtime.CompilerServices;
using TORBENIX.Projects.DiskMenus;
using Image = System.Drawing.Image;
using Size = System.Drawing.Size;

namespace TORBENIX.Authoring.Internal
{
    internal class MenuLayout
    {
        private DiskMenu menu;
        private Image backgroundImage;
        private Size size;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MenuLayout()
        {
        }
    }
}
