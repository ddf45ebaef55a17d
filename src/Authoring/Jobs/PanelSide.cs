/*
 * Enumerates four sides of a panel: Top, Buttom, Left, Right.
 */
using System.Windows.Forms;

namespace TORBENIX.Authoring.Jobs
{
    internal enum PanelSide {
      Top,
      Buttom,
      Left,
      Right
    }
}
