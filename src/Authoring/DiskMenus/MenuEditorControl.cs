/*
 * shows a DiskMenu scaled to the client area and lets the user select, move, resize, place,
 * delete, nudge and number its elements with the mouse and keyboard. The editMode field steers the
 * mouse handlers: OnMouseDown picks a mode (Resize on a handle, Move on an element, a rubber band
 * on empty space, or placing a new element), OnMouseMove applies it, and OnMouseUp returns to
 * Select and turns a rubber band into a selection. Painting has two layers. The background and
 * every unselected element are rendered into the unselectedCache bitmap, which is dropped whenever
 * the selection, size, menu or element modes change. The selected elements, their dashed frames
 * and their handles are drawn over it on each paint. Element bounds are in menu coordinates
 * (layout.Size); MapLocation and UnmapLocation convert between those and control pixels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TORBENIX.Authoring.Internal;
using TORBENIX.Projects.DiskMenus;
using Control = System.Windows.Forms.Control;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;

namespace TORBENIX.Authoring.DiskMenus
{
    public class MenuEditorControl : Control
    {
        private IContainer components;
        /// <summary>
        /// optional owning view; when set it is told to UpdateTools after placing or ordering ends,
        /// and it stays null with the parameterless constructor.
        /// </summary>
        private MenuView menuView;
        /// <summary>
        /// background plus all unselected elements at the current client size; null means OnPaint
        /// rebuilds it, and this control owns and disposes it.
        /// </summary>
        private Image unselectedCache;
        /// <summary>
        /// the edited menu; while it is null, painting, mouse and key handling return early.
        /// </summary>
        private DiskMenu menu;
        /// <summary>
        /// renders the menu and holds each element's mode, where a nonzero mode marks a button
        /// already numbered in order mode.
        /// </summary>
        private MenuLayout layout;
        /// <summary>
        /// snap step in menu pixels (1 or less turns snapping off), also the offset between images
        /// dropped together.
        /// </summary>
        private int grid;
        /// <summary>
        /// null, a single Element, or an Element[] for a multi-selection; GetSelectedElements turns
        /// any of these into a list.
        /// </summary>
        private object selectedElement;
        private EditMode editMode;
        /// <summary>
        /// menu-coordinate point where the current drag began; in Move mode it is advanced by each
        /// applied delta.
        /// </summary>
        private Point? dragStart;
        /// <summary>
        /// rubber band in menu coordinates, set only while dragging over empty space in Select
        /// mode.
        /// </summary>
        private Rectangle? selectionRectangle;
        /// <summary>
        /// the handle being dragged while in Resize mode.
        /// </summary>
        private ElementHandle activeHandle;
        /// <summary>
        /// type created by the next left click in PlaceElement mode; PlaceNewElement needs it to
        /// have a constructor taking a DiskMenu.
        /// </summary>
        private Type newElementType;
        /// <summary>
        /// image file given to each new ImageElement; its picture also sets the element's starting
        /// size.
        /// </summary>
        private string newButtonImageFile;
        /// <summary>
        /// last ID handed out in order mode; it starts at 0, so the first clicked button gets 1.
        /// </summary>
        private int elementOrder;
        private EventHandler selectedElementChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            // the cached bitmap is created by this control, so it is released here with the
            // designer components.
            if (disposing && this.unselectedCache != null)
                this.unselectedCache.Dispose();
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
            this.SuspendLayout();
            this.AllowDrop = true;
            this.BackColor = Color.Black;
            this.TabStop = true;
            this.ResumeLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MenuEditorControl()
        {
            this.InitializeComponent();
            // the control paints everything itself, and ResizeRedraw repaints the whole client
            // area on every resize.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.Selectable | ControlStyles.ResizeRedraw, true);
            this.layout = new MenuLayout();
            // by default positions snap to multiples of 8 menu pixels.
            this.grid = 8;
            this.editMode = EditMode.Select;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MenuEditorControl(MenuView menuView)
            : this()
        {
            this.menuView = menuView;
        }

        public DiskMenu Menu
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return this.menu;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            set
            {
                this.menu = value;
                this.layout.Menu = value;
                // the old selection belongs to the old menu, so it is cleared, and listeners are
                // told after the repaint.
                this.selectedElement = null;
                this.Refresh();
                this.RaiseSelectedElementChanged();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        [DebuggerStepThrough]
        internal MenuLayout GetLayout()
        {
            return this.layout;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        [DebuggerStepThrough]
        internal void SetLayout(MenuLayout value)
        {
            // the new layout is given the current menu so it picks up size and background; modes
            // held by the previous layout are not copied.
            this.layout = value;
            this.layout.Menu = this.menu;
            this.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Refresh()
        {
            // the menu may have changed (background, size): render it anew
            this.layout.Menu = this.menu;
            if (this.unselectedCache != null)
                this.unselectedCache.Dispose();
            this.unselectedCache = null;
            base.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartSelection()
        {
            // the selection itself is kept; only the pending tool and drag state are reset.
            this.newElementType = null;
            this.SetEditMode(EditMode.Select);
            this.SetDragStart(null);
            this.SetSelectionRectangle(null);
            this.SetActiveHandle(null);
        }

        public int Grid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.grid;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.grid = value;
            }
        }

        public object SelectedElement
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.selectedElement;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.selectedElement = value;
                if (this.unselectedCache != null)
                    this.unselectedCache.Dispose();
                this.unselectedCache = null;
                this.Invalidate();
                this.RaiseSelectedElementChanged();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartPlaceNewElement(Type elementType)
        {
            this.StartSelection();
            // the next left click in OnMouseDown places an element of this type and then calls
            // StopPlaceNewElement.
            this.newElementType = elementType;
            this.SetEditMode(EditMode.PlaceElement);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopPlaceNewElement()
        {
            this.StartSelection();
            if (this.menuView != null)
                this.menuView.UpdateTools();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartOrderElements()
        {
            this.StartSelection();
            // every element is set back to mode 0 so each button shows "?" until clicked, and each
            // click in OnMouseClick hands out the next ID.
            this.SelectedElement = null;
            foreach (Element element in this.menu.Elements)
                this.layout.SetMode(element, 0);
            this.elementOrder = 0;
            this.SetEditMode(EditMode.OrderElements);
            this.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopOrderElements()
        {
            // the buttons not clicked before ordering ends follow the clicked ones
            foreach (Element element in this.menu.Elements)
            {
                // only buttons still unnumbered get new IDs, following in menu order, and only
                // while order mode is still active. For example, with five buttons of which two
                // were clicked (IDs 1 and 2), Escape gives the other three IDs 3, 4 and 5.
                if (this.GetEditMode() == EditMode.OrderElements && element is ButtonElement && this.layout.GetMode(element) == 0)
                    ((ButtonElement)element).ID = ++this.elementOrder;
                // modes are cleared on every element so no highlight remains after ordering.
                this.layout.SetMode(element, 0);
            }
            this.StartSelection();
            this.Refresh();
            if (this.menuView != null)
                this.menuView.UpdateTools();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlaceNewElement(Type elementType, Point location)
        {
            // the element type must have a public constructor taking the DiskMenu.
            Element element = (Element)Activator.CreateInstance(elementType, this.menu);
            // default size in menu pixels when no image gives one.
            Size size = new Size(200, 48);
            if (element is ImageElement && this.newButtonImageFile != null)
            {
                ((ImageElement)element).ImageFile = this.newButtonImageFile;
                Image image = ((ImageElement)element).Image;
                if (image != null)
                    size = image.Width > 200 ? new Size(200, Math.Max(1, image.Height * 200 / image.Width)) : image.Size;
            }
            if (element is ButtonElement)
            {
                ButtonElement button = (ButtonElement)element;
                // a new button always gets a Link object to edit.
                if (button.Link == null)
                    button.Link = new Link();
                // the new button's ID becomes one more than the highest ID among existing buttons;
                // for example, IDs 1, 2 and 5 give 6. The new button is not yet in the list at
                // this point.
                foreach (Element other in this.menu.Elements)
                    if (other is ButtonElement)
                        button.ID = Math.Max(button.ID, ((ButtonElement)other).ID);
                button.ID++;
            }
            // only the top-left corner is snapped; the size is kept as computed.
            element.Bounds = new Rectangle(this.Snap(location), size);
            this.menu.Elements.Add(element);
            // selecting the new element drops the cache and raises SelectedElementChanged.
            this.SelectedElement = element;
        }

        public string NewButtonImageFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.newButtonImageFile;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.newButtonImageFile = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnResize(EventArgs e)
        {
            // a cache made at the old client size no longer fits the control.
            if (this.unselectedCache != null)
                this.unselectedCache.Dispose();
            this.unselectedCache = null;
            base.OnResize(e);
            this.Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // nothing is drawn without a menu, and a zero-sized client area would make an empty
            // bitmap impossible.
            if (this.menu == null || this.ClientSize.Width <= 0 || this.ClientSize.Height <= 0)
                return;
            // the cache is rebuilt lazily after anything has invalidated it.
            if (this.unselectedCache == null)
                this.CreateUnselectedCache();
            pe.Graphics.DrawImageUnscaled(this.unselectedCache, 0, 0);
            this.PaintSelectedElements();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void CreateUnselectedCache()
        {
            List<Element> selected = this.GetSelectedElements();
            Bitmap cache = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
            using (Graphics g = Graphics.FromImage(cache))
            {
                // scales menu coordinates onto the client area, each axis on its own; for example,
                // a 720-wide menu in a 360-pixel-wide control is drawn at 0.5.
                g.ScaleTransform((float)cache.Width / this.layout.Size.Width, (float)cache.Height / this.layout.Size.Height);
                this.layout.DrawBackground(g);
                foreach (Element element in this.menu.Elements)
                    if (!selected.Contains(element))
                        this.layout.DrawElement(g, element);
                // the reset lets the order numbers be drawn in control pixels at a fixed size,
                // whatever the zoom.
                g.ResetTransform();
                if (this.GetEditMode() == EditMode.OrderElements)
                    using (Font font = new Font(FontFamily.GenericSansSerif, 14F, FontStyle.Bold))
                        foreach (Element element in this.menu.Elements)
                            if (element is ButtonElement)
                            {
                                Point at = this.UnmapLocation(element.Bounds.Location);
                                // numbered buttons show their ID, unclicked ones "?".
                                string number = this.layout.GetMode(element) != 0 ? ((ButtonElement)element).ID.ToString() : "?";
                                g.FillRectangle(Brushes.White, at.X, at.Y, 24, 22);
                                g.DrawString(number, font, Brushes.Red, at.X + 2, at.Y);
                            }
            }
            this.unselectedCache = cache;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void PaintSelectedElements()
        {
            List<Element> selected = this.GetSelectedElements();
            // draws on top of the cached image through a separate Graphics from CreateGraphics.
            using (Graphics g = this.CreateGraphics())
            {
                g.ScaleTransform((float)this.ClientSize.Width / this.layout.Size.Width, (float)this.ClientSize.Height / this.layout.Size.Height);
                foreach (Element element in selected)
                    this.layout.DrawElement(g, element);
                g.ResetTransform();
                using (Pen pen = new Pen(Color.White))
                {
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    // frames are drawn in control pixels, after the scale is reset, so the dashes
                    // keep their width.
                    foreach (Element element in selected)
                        g.DrawRectangle(pen, this.UnmapRectangle(element.Bounds));
                    if (this.GetSelectionRectangle().HasValue)
                        g.DrawRectangle(pen, this.UnmapRectangle(this.GetSelectionRectangle().Value));
                }
                // handles appear only for a single selected element, matching HandleAt, which
                // handles only a single Element.
                if (selected.Count == 1)
                    foreach (ElementHandle handle in ElementHandle.GetHandles(selected[0]))
                    {
                        Rectangle area = handle.GetArea(this.UnmapRectangle(selected[0].Bounds));
                        g.FillRectangle(Brushes.White, area);
                        g.DrawRectangle(Pens.Black, area);
                    }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this.menu == null)
                return;
            Point location = this.MapLocation(e.Location);
            Point? start = this.GetDragStart();
            switch (this.GetEditMode())
            {
                case EditMode.Move:
                    List<Element> selected = this.GetSelectedElements();
                    if (start.HasValue && selected.Count > 0)
                    {
                        // snap the first element to the grid and move the others with it
                        Point first = selected[0].Bounds.Location;
                        Point target = this.Snap(new Point(first.X + location.X - start.Value.X, first.Y + location.Y - start.Value.Y));
                        Size delta = new Size(target.X - first.X, target.Y - first.Y);
                        // the elements do not move until the snapped position crosses a grid step.
                        if (delta.IsEmpty)
                            return;
                        foreach (Element element in selected)
                            element.Bounds = new Rectangle(element.Bounds.Location + delta, element.Bounds.Size);
                        // the drag start follows the applied delta, so the next move is measured
                        // from where the elements now are.
                        this.SetDragStart(start.Value + delta);
                        this.Invalidate();
                    }
                    break;
                case EditMode.Resize:
                    this.GetActiveHandle().Resize(location, this.grid);
                    this.Invalidate();
                    break;
                case EditMode.Select:
                    if (start.HasValue && e.Button == MouseButtons.Left)
                    {
                        // the rectangle is normalised, so dragging up or to the left works as
                        // well.
                        this.SetSelectionRectangle(Rectangle.FromLTRB(Math.Min(start.Value.X, location.X), Math.Min(start.Value.Y, location.Y),
                            Math.Max(start.Value.X, location.X), Math.Max(start.Value.Y, location.Y)));
                        this.Invalidate();
                        break;
                    }
                    // HandleAt takes control pixels while ElementAt takes menu coordinates; the
                    // cursor shows the handle's cursor, a move cursor over an element, or the
                    // default.
                    ElementHandle handle = this.HandleAt(e.Location);
                    this.Cursor = handle != null ? handle.Cursor : this.ElementAt(location) != null ? Cursors.SizeAll : Cursors.Default;
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (this.menu == null || this.GetEditMode() != EditMode.OrderElements)
                return;
            // ordering: the buttons are numbered in the order they are clicked
            ButtonElement button = this.ElementAt(this.MapLocation(e.Location)) as ButtonElement;
            // clicks off buttons or on buttons already numbered are ignored, so each button gets
            // exactly one number.
            if (button == null || this.layout.GetMode(button) != 0)
                return;
            button.ID = ++this.elementOrder;
            // mode 1 marks the button as numbered, and SetElementMode drops the cache so its
            // number is redrawn.
            this.SetElementMode(button, 1);
            int buttons = 0;
            foreach (Element element in this.menu.Elements)
                if (element is ButtonElement)
                    buttons++;
            // once every button is numbered, order mode ends by itself; for example, with three
            // buttons the third click makes elementOrder 3.
            if (this.elementOrder >= buttons)
                this.StopOrderElements();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectAElement(MouseEventArgs e)
        {
            // selects the topmost element under the mouse, or clears the selection on empty space.
            this.SelectedElement = this.ElementAt(this.MapLocation(e.Location));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // taking focus lets the arrow and Delete keys reach OnKeyDown.
            this.Focus();
            if (this.menu == null || e.Button != MouseButtons.Left)
                return;
            Point location = this.MapLocation(e.Location);
            switch (this.GetEditMode())
            {
                case EditMode.PlaceElement:
                    this.PlaceNewElement(this.newElementType, location);
                    this.StopPlaceNewElement();
                    break;
                case EditMode.Select:
                    // handles are tested before elements because they lie on the element's edge.
                    ElementHandle handle = this.HandleAt(e.Location);
                    if (handle != null)
                    {
                        this.SetActiveHandle(handle);
                        this.SetEditMode(EditMode.Resize);
                        break;
                    }
                    Element element = this.ElementAt(location);
                    if (element == null)
                    {
                        // a press on empty space clears the selection and starts a rubber band,
                        // which OnMouseMove draws while the left button is held.
                        this.SelectedElement = null;
                        this.SetDragStart(location);
                        break;
                    }
                    // pressing on an element that is already part of a multi-selection keeps the
                    // group, so all of its elements move together.
                    if (!this.GetSelectedElements().Contains(element))
                        this.SelectAElement(e);
                    this.SetDragStart(location);
                    this.SetEditMode(EditMode.Move);
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            EditMode mode = this.GetEditMode();
            Rectangle? rectangle = this.GetSelectionRectangle();
            // drag state is cleared whatever the mode was.
            this.SetDragStart(null);
            this.SetSelectionRectangle(null);
            this.SetActiveHandle(null);
            if (mode == EditMode.Move || mode == EditMode.Resize)
            {
                this.SetEditMode(EditMode.Select);
                // listeners are told once at the end of a move or resize, not on every mouse move.
                this.RaiseSelectedElementChanged();
            }
            else if (mode == EditMode.Select && rectangle.HasValue && this.menu != null)
            {
                List<Element> found = new List<Element>();
                foreach (Element element in this.menu.Elements)
                    if (rectangle.Value.IntersectsWith(element.Bounds))
                        found.Add(element);
                // none found clears the selection, one is stored as an Element, more as an
                // Element[].
                this.SelectedElement = found.Count == 0 ? null : found.Count == 1 ? found[0] : found.ToArray();
            }
            this.Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // the nudged element's new bounds are shown once the key is released
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                this.RaiseSelectedElementChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (this.menu == null)
                return;
            List<Element> selected = this.GetSelectedElements();
            Size delta = Size.Empty;
            switch (e.KeyCode)
            {
                // Delete removes every selected element from the menu.
                case Keys.Delete:
                    foreach (Element element in selected)
                        this.menu.Elements.Remove(element);
                    if (selected.Count > 0)
                        this.SelectedElement = null;
                    break;
                case Keys.Escape:
                    // Escape ends order mode (numbering the rest), otherwise it cancels placing
                    // and returns to Select.
                    if (this.GetEditMode() == EditMode.OrderElements)
                        this.StopOrderElements();
                    else
                        this.StopPlaceNewElement();
                    break;
                // arrows move by one menu pixel without snapping; OnKeyUp raises the change event
                // afterwards.
                case Keys.Left: delta = new Size(-1, 0); break;
                case Keys.Right: delta = new Size(1, 0); break;
                case Keys.Up: delta = new Size(0, -1); break;
                case Keys.Down: delta = new Size(0, 1); break;
            }
            if (delta.IsEmpty || selected.Count == 0)
                return;
            foreach (Element element in selected)
                element.Bounds = new Rectangle(element.Bounds.Location + delta, element.Bounds.Size);
            // marking the key handled keeps it from being processed further.
            e.Handled = true;
            this.Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            // a drag is accepted as a copy only when it carries at least one file with an image
            // extension.
            drgevent.Effect = this.GetImageFiles(drgevent).Count > 0 ? DragDropEffects.Copy : DragDropEffects.None;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            // PlaceNewElement reads newButtonImageFile, so it is set per file here and restored
            // afterwards.
            string buttonImageFile = this.newButtonImageFile;
            // the drop point comes in screen pixels and is turned into client and then menu
            // coordinates.
            Point location = this.MapLocation(this.PointToClient(new Point(drgevent.X, drgevent.Y)));
            foreach (string file in this.GetImageFiles(drgevent))
            {
                this.newButtonImageFile = file;
                this.PlaceNewElement(typeof(ImageElement), location);
                // several files cascade by one grid step on both axes, for example (x,y),
                // (x+8,y+8) and (x+16,y+16) with grid 8; the last one placed ends up selected.
                location.Offset(this.grid, this.grid);
            }
            this.newButtonImageFile = buttonImageFile;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            this.Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            drgevent.Effect = this.GetImageFiles(drgevent).Count > 0 ? DragDropEffects.Copy : DragDropEffects.None;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Point MapLocation(Point point)
        {
            // control coordinates to menu coordinates
            if (this.ClientSize.Width <= 0 || this.ClientSize.Height <= 0)
                return point;
            // integer division truncates; for example, with a 720-wide layout in a 360-wide
            // control, x = 101 maps to 202.
            return new Point(point.X * this.layout.Size.Width / this.ClientSize.Width, point.Y * this.layout.Size.Height / this.ClientSize.Height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point GetMappedLocation(Point location)
        {
            return this.MapLocation(location);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Point UnmapLocation(Point point)
        {
            // menu coordinates to control coordinates
            return new Point(point.X * this.ClientSize.Width / this.layout.Size.Width, point.Y * this.ClientSize.Height / this.layout.Size.Height);
        }

        private Rectangle UnmapRectangle(Rectangle bounds)
        {
            // both corners are converted, so the right and bottom edges map the same way as any
            // other point.
            Point topLeft = this.UnmapLocation(bounds.Location);
            Point bottomRight = this.UnmapLocation(new Point(bounds.Right, bounds.Bottom));
            return Rectangle.FromLTRB(topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
        }

        private Point Snap(Point point)
        {
            // a grid of 1 or less leaves points as they are.
            if (this.grid <= 1)
                return point;
            // rounds to the nearest multiple using Math.Round's default to-even rule; with grid 8,
            // 21 gives 2.625, rounded to 3, so 24, while 20 gives 2.5, rounded to 2, so 16.
            return new Point((int)Math.Round((double)point.X / this.grid) * this.grid, (int)Math.Round((double)point.Y / this.grid) * this.grid);
        }

        private List<Element> GetSelectedElements()
        {
            // a new list is made on every call; a null or any other object gives an empty list.
            if (this.selectedElement is Element)
                return new List<Element> { (Element)this.selectedElement };
            return new List<Element>(this.selectedElement as Element[] ?? new Element[0]);
        }

        // the topmost element at a location in menu coordinates
        private Element ElementAt(Point location)
        {
            // walks from the end because later elements are drawn over earlier ones.
            for (int i = this.menu.Elements.Count - 1; i >= 0; i--)
                if (this.menu.Elements[i].Bounds.Contains(location))
                    return this.menu.Elements[i];
            return null;
        }

        // the handle of the selected element at a location in control coordinates
        private ElementHandle HandleAt(Point location)
        {
            // handles exist only for a single selected Element, not for a multi-selection.
            Element element = this.selectedElement as Element;
            if (element == null)
                return null;
            foreach (ElementHandle handle in ElementHandle.GetHandles(element))
                if (handle.GetArea(this.UnmapRectangle(element.Bounds)).Contains(location))
                    return handle;
            return null;
        }

        private List<string> GetImageFiles(DragEventArgs drgevent)
        {
            List<string> files = new List<string>();
            // drags that are not file drops give null here and so no files.
            string[] dropped = drgevent.Data.GetData(DataFormats.FileDrop) as string[];
            if (dropped != null)
                foreach (string file in dropped)
                    if (Array.IndexOf(new[] { ".png", ".jpg", ".jpeg", ".bmp", ".gif", ".tif", ".tiff" }, Path.GetExtension(file).ToLower()) >= 0)
                        files.Add(file);
            return files;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // the arrow keys nudge the selected element
            Keys key = keyData & Keys.KeyCode;
            return key == Keys.Left || key == Keys.Right || key == Keys.Up || key == Keys.Down || base.IsInputKey(keyData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetElementMode(Element element, int mode)
        {
            this.layout.SetMode(element, mode);
            if (this.unselectedCache != null)
                this.unselectedCache.Dispose();
            this.unselectedCache = null;
            this.Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private EditMode GetEditMode()
        {
            return this.editMode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetEditMode(EditMode value)
        {
            this.editMode = value;
            // the cursor reflects the mode: a cross while placing, a hand while ordering, the
            // default otherwise.
            this.Cursor = value == EditMode.PlaceElement ? Cursors.Cross : value == EditMode.OrderElements ? Cursors.Hand : Cursors.Default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private Point? GetDragStart()
        {
            return this.dragStart;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetDragStart(Point? value)
        {
            this.dragStart = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private Rectangle? GetSelectionRectangle()
        {
            return this.selectionRectangle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetSelectionRectangle(Rectangle? value)
        {
            this.selectionRectangle = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private ElementHandle GetActiveHandle()
        {
            return this.activeHandle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetActiveHandle(ElementHandle value)
        {
            this.activeHandle = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaiseSelectedElementChanged()
        {
            // the handler is read into a local first, so a handler removed between the test and
            // the call does not cause a null call.
            EventHandler handler = this.selectedElementChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler SelectedElementChanged
        {
            // the Synchronized accessors lock while adding and removing handlers.
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add
            {
                this.selectedElementChanged = (EventHandler)Delegate.Combine(this.selectedElementChanged, value);
            }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove
            {
                this.selectedElementChanged = (EventHandler)Delegate.Remove(this.selectedElementChanged, value);
            }
        }
        internal enum EditMode
        {
            Select, Move, Resize, PlaceElement, OrderElements
        }
    }
}
