/*
 * Tests drive a menu editor control through its protected mouse, key and drag-and-drop handlers,
 * using an in-memory DiskMenu whose coordinates match the control's. They then check element
 * bounds, selection, IDs and the saved menu. Helpers add elements with given bounds, write
 * solid-colour PNGs to the temp folder, and create a project under a fresh temp ProjectsPath so
 * saves land apart from other tests. The preview and recording-info tests show real forms and read
 * the forms' private controls by reflection.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TORBENIX.Authoring;
using TORBENIX.Authoring.DiskMenus;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using Xunit;

namespace TORBENIX.Tests
{
    /// <summary>
    /// Shares the "ProjectManager" collection with the other test classes, because all of them
    /// change static state such as Project.ProjectsPath and the current project.
    /// </summary>
    [Collection("ProjectManager")]
    public class EditorTests
    {
        // the editor as the user drives it: mouse, keys and dropped files (menu and control coordinates are the same)
        class Editor : MenuEditorControl
        {
            /// <summary>
            /// Counts SelectedElementChanged raises; the tests only check that it rose above zero.
            /// </summary>
            public int Changes;
            /// <summary>
            /// The control is sized to the menu so a control point is a menu point. The handler is
            /// attached after Menu is assigned, so a change raised by that assignment is not
            /// counted.
            /// </summary>
            public Editor(DiskMenu menu) { this.Size = menu.Size; this.Menu = menu; this.SelectedElementChanged += (s, e) => this.Changes++; }
            /// <summary>
            /// Left button, one click, zero wheel delta.
            /// </summary>
            static MouseEventArgs At(int x, int y) { return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0); }
            /// <summary>
            /// Sends down, click and up in that order, the same sequence a real single click
            /// produces.
            /// </summary>
            public void ClickAt(int x, int y) { this.OnMouseDown(At(x, y)); this.OnMouseClick(At(x, y)); this.OnMouseUp(At(x, y)); }
            /// <summary>
            /// Passes through the midpoint before the end point, so the editor sees a real move;
            /// for 150,120 to 163,131 the middle event is at 156,125.
            /// </summary>
            public void Drag(int x0, int y0, int x1, int y1) { this.OnMouseDown(At(x0, y0)); this.OnMouseMove(At((x0 + x1) / 2, (y0 + y1) / 2)); this.OnMouseMove(At(x1, y1)); this.OnMouseUp(At(x1, y1)); }
            public void Key(Keys key) { this.OnKeyDown(new KeyEventArgs(key)); this.OnKeyUp(new KeyEventArgs(key)); }
            public void Drop(string file, int x, int y)
            {
                // DragEventArgs carries screen coordinates, so the control point is converted
                // before the events are built.
                Point p = this.PointToScreen(new Point(x, y));
                // Offers a one-item FileDrop list and allows only Copy; the effect starts as None
                // so the assertion below shows that OnDragEnter accepted the file.
                DragEventArgs e = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.None);
                this.OnDragEnter(e);
                Assert.Equal(DragDropEffects.Copy, e.Effect);
                this.OnDragDrop(e);
            }
        }

        /// <summary>
        /// Creates T through its constructor that takes the menu, so T must have one; otherwise
        /// Activator throws. The element is appended last, which fixes its place in Elements.
        /// </summary>
        static T Add<T>(DiskMenu menu, int x, int y, int w, int h) where T : Element
        {
            T element = (T)Activator.CreateInstance(typeof(T), menu);
            element.Bounds = new Rectangle(x, y, w, h);
            menu.Elements.Add(element);
            return element;
        }

        /// <summary>
        /// Writes a PNG of one solid colour under a unique temp name and returns its path; the
        /// tests leave these files behind.
        /// </summary>
        static string Picture(Color color, int w, int h)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            using (Bitmap b = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(b))
                    g.Clear(color);
                b.Save(file, ImageFormat.Png);
            }
            return file;
        }

        /// <summary>
        /// Each call points ProjectsPath at a new GUID folder, so projects from earlier tests never
        /// collide. The menu is named "Main" so Save writes Main.menu, the name the first test
        /// loads.
        /// </summary>
        static Project NewProject(DiskMenu menu)
        {
            Project.ProjectsPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Project project = ProjectManager.New("Editor");
            menu.Name = "Main";
            project.DiskMenus.Add(menu);
            return project;
        }

        [Fact]
        public void EditorMovesAndResizesOnTheGridAndTheSavedMenuKeepsIt()
        {
            DiskMenu menu = new DiskMenu();
            Project project = NewProject(menu);
            TextElement text = Add<TextElement>(menu, 100, 100, 200, 50);
            Editor editor = new Editor(menu);

            // The point 150,120 lies inside the text's 100..300 by 100..150 area.
            editor.ClickAt(150, 120);
            Assert.Same(text, editor.SelectedElement);
            Assert.True(editor.Changes > 0);
            // A move of 13,11 from 100,100 is expected to land on 112,112, so the location snaps
            // to the grid.
            editor.Drag(150, 120, 163, 131);
            Assert.Equal(new Rectangle(112, 112, 200, 50), text.Bounds);
            // 312,162 is the bottom right corner after the move (112+200, 112+50). Dragging it by
            // 37,28 gives 237 by 78, expected as 240 by 80.
            editor.Drag(312, 162, 349, 190);   // bottom right handle
            Assert.Equal(new Rectangle(112, 112, 240, 80), text.Bounds);
            // Arrow keys are expected to move by exactly one unsnapped pixel: 112 becomes 113
            // across and 111 down.
            editor.Key(Keys.Right);
            editor.Key(Keys.Up);
            Assert.Equal(new Rectangle(113, 111, 240, 80), text.Bounds);

            // Round trip through the project folder: the reloaded first element must carry the
            // key-nudged bounds.
            menu.Save();
            DiskMenu loaded = DiskMenu.Load(project.ValidName, "Main.menu");
            Assert.Equal(text.Bounds, loaded.Elements[0].Bounds);

            editor.Key(Keys.Delete);
            Assert.Empty(menu.Elements);
            Assert.Null(editor.SelectedElement);
        }

        [Fact]
        public void RectangleSelectsTheElementsItTouchesAndAnEmptyClickNone()
        {
            DiskMenu menu = new DiskMenu();
            TextElement a = Add<TextElement>(menu, 40, 40, 100, 40);
            ImageElement b = Add<ImageElement>(menu, 200, 200, 100, 100);
            Add<TextElement>(menu, 500, 400, 100, 40);
            Editor editor = new Editor(menu);

            // The rectangle 10,10 to 220,220 covers a completely and overlaps b's corner at
            // 200,200. It misses the third element at 500,400, so touching is enough to select.
            editor.Drag(10, 10, 220, 220);
            // With more than one element selected, SelectedElement holds an Element array in
            // Elements order.
            Assert.Equal(new Element[] { a, b }, (Element[])editor.SelectedElement);
            // Dragging from inside a by 18,10 moves both by the same snapped step of 16,8: a goes
            // from 40,40 to 56,48 and b from 200,200 to 216,208.
            editor.Drag(60, 60, 78, 70);    // moves both
            Assert.Equal(new Point(56, 48), a.Bounds.Location);
            Assert.Equal(new Point(216, 208), b.Bounds.Location);
            editor.ClickAt(700, 20);
            Assert.Null(editor.SelectedElement);
        }

        [Fact]
        public void NewElementsArePlacedWhereClickedOrDropped()
        {
            DiskMenu menu = new DiskMenu();
            Editor editor = new Editor(menu);
            // Arms placement of a new TextElement; the next click creates it.
            editor.StartPlaceNewElement(typeof(TextElement));
            editor.ClickAt(203, 301);
            TextElement text = Assert.IsType<TextElement>(Assert.Single(menu.Elements));
            // The click at 203,301 is expected at 200,304, the nearest multiples of 8.
            Assert.Equal(new Point(200, 304), text.Bounds.Location);
            Assert.Same(text, editor.SelectedElement);
            editor.ClickAt(600, 500);          // placing ended: this click places nothing
            Assert.Single(menu.Elements);

            string file = Picture(Color.Red, 120, 90);
            // Dropping a picture file creates an ImageElement at the drop point that takes the
            // picture's own size of 120 by 90. Its y is expected as 96 rather than 100.
            editor.Drop(file, 400, 100);
            ImageElement image = Assert.IsType<ImageElement>(menu.Elements[1]);
            Assert.Equal(file, image.ImageFile);
            Assert.Equal(new Rectangle(400, 96, 120, 90), image.Bounds);
            // The new element's ID is one past the previous element's.
            Assert.Equal(text.ID + 1, image.ID);
        }

        [Fact]
        public void OrderingNumbersTheButtonsInClickOrderAndEndsAfterTheLast()
        {
            DiskMenu menu = new DiskMenu();
            TextElement first = Add<TextElement>(menu, 0, 0, 100, 50);
            TextElement second = Add<TextElement>(menu, 0, 100, 100, 50);
            TextElement third = Add<TextElement>(menu, 0, 200, 100, 50);
            Editor editor = new Editor(menu);
            // In ordering mode, each click on a button gives it the next ID, starting at 1.
            editor.StartOrderElements();
            editor.ClickAt(50, 220);
            editor.ClickAt(50, 220);           // a button is numbered once
            editor.ClickAt(50, 25);
            editor.ClickAt(400, 400);          // no button
            editor.ClickAt(50, 120);
            // Clicks went to third, third again, first, empty space and second. Third gets 1,
            // first 2 and second 3; the repeated click and the miss change nothing.
            Assert.Equal(new[] { 2, 3, 1 }, new[] { first.ID, second.ID, third.ID });
            editor.ClickAt(50, 25);            // ordering has ended: this selects
            Assert.Same(first, editor.SelectedElement);
            Assert.Equal(2, first.ID);

            // ended early with Escape: the buttons not clicked follow the clicked one
            editor.StartOrderElements();
            editor.ClickAt(50, 120);
            editor.Key(Keys.Escape);
            Assert.Equal(new[] { 2, 3, 1 }, new[] { first.ID, third.ID, second.ID });
        }

        /// <summary>
        /// Exposes the preview form's protected key handler so the test can press Escape.
        /// </summary>
        class Preview : PreviewMenu
        {
            public Preview(string file, bool wide) : base(file, wide) { }
            public void Escape() { this.OnKeyDown(new KeyEventArgs(Keys.Escape)); }
        }

        [Fact]
        public void PreviewShowsTheMenuIn4To3Or16To9AndClosesOnExit()
        {
            DiskMenu menu = new DiskMenu();
            NewProject(menu);
            menu.BackgroundImageFile = Picture(Color.Blue, 64, 48);
            Add<ImageElement>(menu, 100, 100, 200, 100).ImageFile = Picture(Color.Red, 20, 10);
            menu.Save();
            foreach (bool wide in new[] { false, true })
            {
                Preview preview = new Preview(menu.XmlPath, wide);
                preview.Show();
                // The 576-line client area is 768 wide for 4:3 and 1024 wide for 16:9.
                Assert.Equal(new Size(wide ? 1024 : 768, 576), preview.ClientSize);
                Bitmap shown = (Bitmap)((PictureBox)preview.Controls[0]).Image;
                // 200,150 lies inside the image element at 100..300 by 100..200, so it shows the
                // red picture. 500,400 lies outside every element, so it shows the blue
                // background.
                Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(200, 150).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), shown.GetPixel(500, 400).ToArgb());
                preview.Escape();
                Assert.True(preview.IsDisposed);
            }
        }

        /// <summary>
        /// Reads a private instance field by name; a wrong name makes GetField return null and the
        /// call throw.
        /// </summary>
        static T Field<T>(RecordingInfoForm form, string name) { return (T)typeof(RecordingInfoForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form); }

        static RecordingInfoForm ShowInfo(VideoTrack track)
        {
            // DoEvents after Show lets the form's load handling fill its controls before the test
            // reads them.
            RecordingInfoForm form = new RecordingInfoForm { VideoTrack = track };
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void InfoDialogShowsAndKeepsTheEditsOnOkAndDropsThemOnCancel()
        {
            DiskMenu menu = new DiskMenu();
            Project project = NewProject(menu);
            VideoTrack track = ProjectManager.AddVideoTrack(Path.Combine(Path.GetTempPath(), "news.ts"));
            track.Title = "News";
            track.Description = "First\u008ASecond";
            CoverElement cover = Add<CoverElement>(menu, 0, 0, 100, 100);
            // The cover links to title 0, the track being edited, so the dialog shows this cover's
            // 40 by 30 picture.
            cover.Link = new Link(LinkType.Title, 0);
            cover.ImageFile = Picture(Color.Green, 40, 30);

            RecordingInfoForm form = ShowInfo(track);
            Assert.Equal("News", Field<TextBox>(form, "titleTextBox").Text);
            Assert.Equal("First" + Environment.NewLine + "Second", Field<TextBox>(form, "descriptionTextBox").Text);
            Assert.Equal(new Size(40, 30), form.CurrentCover.Size);
            Field<TextBox>(form, "titleTextBox").Text = "Late news";
            // Cancel must leave the track's title and the cover's image untouched.
            Field<Button>(form, "cancelButton").PerformClick();
            Assert.Equal("News", track.Title);
            Assert.NotNull(cover.ImageFile);

            form = ShowInfo(track);
            Field<TextBox>(form, "titleTextBox").Text = "Late news";
            Field<TextBox>(form, "subtitleTextBox").Text = "Weather";
            // Deleting the cover clears only the dialog's copy until OK; the menu's cover loses
            // its image file after OK.
            Field<Button>(form, "deleteCoverButton").PerformClick();
            Assert.Null(form.CurrentCover);
            Field<Button>(form, "okButton").PerformClick();
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Null(cover.ImageFile);

            // The saved and reloaded project must keep the title and subtitle applied by OK.
            ProjectManager.Save();
            VideoTrack loaded = ProjectManager.Load(project.Name).VideoTracks[0];
            Assert.Equal("Late news", loaded.Title);
            Assert.Equal("Weather", loaded.Subtitle);
        }
    }
}
