// Stand-in for HS.Gui.GlassButton of the HS.Gui library (not available): a plain Windows Forms button.
using System.Windows.Forms;

namespace HS.Gui
{
	public class GlassButton : Button
	{
	}
}
