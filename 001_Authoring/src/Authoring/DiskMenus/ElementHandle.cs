using System.Drawing;
using TORBENIX.Projects.DiskMenus;

namespace TORBENIX.Authoring.DiskMenus
{
    /// <summary>
    /// A resize handle of the selected element in the menu editor.
    /// </summary>
    public class ElementHandle
    {
    }
}
