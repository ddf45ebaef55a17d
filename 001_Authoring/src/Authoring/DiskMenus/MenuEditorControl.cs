using System;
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
        private MenuView menuView;
        private Image unselectedCache;
        private DiskMenu menu;
        private MenuLayout layout;
        private int grid;
        private object selectedElement;
        private EditMode editMode;
        private Point? dragStart;
        private Rectangle? selectionRectangle;
        private ElementHandle activeHandle;
        private Type newElementType;
        private string newButtonImageFile;
        private int elementOrder;
        private EventHandler selectedElementChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MenuEditorControl()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MenuEditorControl(MenuView menuView)
        {
        }

        public DiskMenu Menu
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        [DebuggerStepThrough]
        internal MenuLayout GetLayout()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        [DebuggerStepThrough]
        internal void SetLayout(MenuLayout value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Refresh()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartSelection()
        {
        }

        public int Grid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(int);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public object SelectedElement
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(object);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartPlaceNewElement(Type elementType)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopPlaceNewElement()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartOrderElements()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopOrderElements()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlaceNewElement(Type elementType, Point location)
        {
        }

        public string NewButtonImageFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnResize(EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs pe)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void CreateUnselectedCache()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void PaintSelectedElements()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseMove(MouseEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseClick(MouseEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectAElement(MouseEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseDown(MouseEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseUp(MouseEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnKeyUp(KeyEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnKeyDown(KeyEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDragLeave(EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDragOver(DragEventArgs drgevent)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Point MapLocation(Point point)
        {
            return default(Point);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Point GetMappedLocation(Point location)
        {
            return default(Point);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Point UnmapLocation(Point point)
        {
            return default(Point);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetElementMode(Element element, int mode)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private EditMode GetEditMode()
        {
            return EditMode.Select;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetEditMode(EditMode value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private Point? GetDragStart()
        {
            return default(Point?);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetDragStart(Point? value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private Rectangle? GetSelectionRectangle()
        {
            return default(Rectangle?);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetSelectionRectangle(Rectangle? value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private ElementHandle GetActiveHandle()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetActiveHandle(ElementHandle value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaiseSelectedElementChanged()
        {
        }

        public event EventHandler SelectedElementChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove
            {
            }
        }
        internal enum EditMode
        {
            Select, Move, Resize, PlaceElement, OrderElements
        }
    }
}
