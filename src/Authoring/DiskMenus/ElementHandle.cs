/*
 * Represents one resize handle, a corner or edge middle, of an element in the menu editor.
 * GetHandles makes one handle per entry of the positions table, all sharing the same element. Each
 * handle's ContentAlignment flag is decoded by the Left, Right, Top and Bottom properties. Those
 * four properties decide where GetArea draws the square (in control coordinates), which sizing
 * cursor is shown, and which sides of the element's Bounds Resize moves (in menu coordinates).
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORBENIX.Projects.DiskMenus;

namespace TORBENIX.Authoring.DiskMenus
{
    /// <summary>
    /// A resize handle of the selected element in the menu editor: one of its corners or edge middles.
    /// </summary>
    public class ElementHandle
    {
        /// <summary>
        /// Odd, so the square centres on the handle point: 7 / 2 = 3, so it spans x - 3 to x + 3.
        /// </summary>
        public const int HandleSize = 7;
        /// <summary>
        /// Clockwise from the top left. MiddleCenter is not in the table, so each handle touches at
        /// least one side.
        /// </summary>
        private static readonly ContentAlignment[] positions = {
            ContentAlignment.TopLeft, ContentAlignment.TopCenter, ContentAlignment.TopRight, ContentAlignment.MiddleRight,
            ContentAlignment.BottomRight, ContentAlignment.BottomCenter, ContentAlignment.BottomLeft, ContentAlignment.MiddleLeft };
        private Element element;
        private ContentAlignment position;

        public ElementHandle(Element element, ContentAlignment position)
        {
            this.element = element;
            this.position = position;
        }

        public Element Element
        {
            get { return this.element; }
        }

        /// <summary>
        /// The handles of an element.
        /// </summary>
        public static ElementHandle[] GetHandles(Element element)
        {
            return Array.ConvertAll(positions, p => new ElementHandle(element, p));
        }

        /// <summary>
        /// Each ContentAlignment value is a single bit, so masking with the three values of a
        /// column or row tests membership. Centre handles are neither Left nor Right, and middle
        /// handles are neither Top nor Bottom.
        /// </summary>
        private bool Left { get { return (this.position & (ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft)) != 0; } }
        private bool Right { get { return (this.position & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0; } }
        private bool Top { get { return (this.position & (ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight)) != 0; } }
        private bool Bottom { get { return (this.position & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0; } }

        /// <summary>
        /// The square of the handle on the element's rectangle as shown (in control coordinates).
        /// </summary>
        public Rectangle GetArea(Rectangle shown)
        {
            // A centre handle sits at the midpoint, e.g. Left 10 and Width 31 give x = 10 + 15 =
            // 25.
            int x = this.Left ? shown.Left : this.Right ? shown.Right : shown.Left + shown.Width / 2;
            int y = this.Top ? shown.Top : this.Bottom ? shown.Bottom : shown.Top + shown.Height / 2;
            return new Rectangle(x - HandleSize / 2, y - HandleSize / 2, HandleSize, HandleSize);
        }

        public Cursor Cursor
        {
            get
            {
                // Corners get diagonal cursors. Edge middles get a horizontal or vertical one.
                if ((this.Left && this.Top) || (this.Right && this.Bottom))
                    return Cursors.SizeNWSE;
                if ((this.Right && this.Top) || (this.Left && this.Bottom))
                    return Cursors.SizeNESW;
                return (this.Left || this.Right) ? Cursors.SizeWE : Cursors.SizeNS;
            }
        }

        /// <summary>
        /// Moves the element's edges that this handle stands for to a location in menu coordinates, snapped to grid.
        /// </summary>
        public void Resize(Point location, int grid)
        {
            // Snaps to the nearest grid line, e.g. grid 8 and X 13: 1.625 rounds to 2, giving 16.
            // Math.Round sends halves to the even number, so X 20 (2.5) gives 16.
            if (grid > 1)
                location = new Point((int)Math.Round((double)location.X / grid) * grid, (int)Math.Round((double)location.Y / grid) * grid);
            // The smallest size a drag can leave: the grid, but at least 4, e.g. grid 1 gives 4
            // and grid 16 gives 16.
            int min = Math.Max(grid, 4);
            Rectangle b = this.element.Bounds;
            int left = b.Left, top = b.Top, right = b.Right, bottom = b.Bottom;
            // The dragged side stops min short of the opposite side, e.g. right 100, min 8 and X
            // 97 give left 92. Sides the handle does not touch keep their values, so edge handles
            // change only one dimension.
            if (this.Left) left = Math.Min(location.X, right - min);
            if (this.Right) right = Math.Max(location.X, left + min);
            if (this.Top) top = Math.Min(location.Y, bottom - min);
            if (this.Bottom) bottom = Math.Max(location.Y, top + min);
            this.element.Bounds = Rectangle.FromLTRB(left, top, right, bottom);
        }
    }
}
