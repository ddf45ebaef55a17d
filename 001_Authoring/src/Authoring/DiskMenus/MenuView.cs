using System.Windows.Forms;
using TORBENIX.Projects.DiskMenus;

namespace TORBENIX.Authoring.DiskMenus
{
    /// <summary>
    /// The window of the menu editor: the editor control and a property grid for the selected element.
    /// </summary>
    public class MenuView : Form
    {
        public MenuView(DiskMenu menu)
        {
        }
    }
}
