/*
 * Tests the menu model without any editor: saving and reloading every property of a menu and its
 * elements, and cloning menus and menu lists. Other tests cover looking menus up by name, listing
 * link targets and chapters through the link type converters, chapter fallback, bitmap copies, and
 * aspect-ratio snapping with the dirty flag. A helper compares every public property after
 * normalising colours, images, fonts, links and language lists to comparable values. Projects are
 * created in fresh temp folders so saves never collide.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using TORBENIX.Basics;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using Xunit;

namespace TORBENIX.Tests
{
    [Collection("ProjectManager")]
    public class MenuTests
    {
        static string NewFolder()
        {
            // A new uniquely named folder under the temp path, returned as a full path.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "menutest_" + Guid.NewGuid().ToString("N"))).FullName;
        }

        static string NewImage(string dir, string name)
        {
            // A blank 40 by 30 PNG; only its size matters to the comparisons.
            using (Bitmap b = new Bitmap(40, 30)) b.Save(Path.Combine(dir, name), ImageFormat.Png);
            return Path.Combine(dir, name);
        }

        static Project NewProject(string dir)
        {
            Project.ProjectsPath = dir;
            Project project = ProjectManager.New("Menu Test");
            foreach (string name in new[] { "Intro", "Feature" })
                project.VideoTracks.Add(new VideoTrack { Name = name, ChapterList = new ChapterList() });
            // Only the second track has a title, so the link list below shows "Intro" for the
            // first track and the title for the second.
            project.VideoTracks[1].Title = "The Feature";
            project.VideoTracks[1].ChapterList.Add(new Chapter { Start = 0, StartTime = new Timestamp(0) });
            // The chapter starting at 90 * 600000 is listed by the chapter converter as 00:10:00
            // in the test below.
            project.VideoTracks[1].ChapterList.Add(new Chapter { Start = 1, StartTime = new Timestamp(90 * 600000) });
            return project;
        }

        /// <summary>
        /// Sets the bounds and a link to target and chapter, and returns the element so calls can
        /// be nested in initialisers.
        /// </summary>
        static T Button<T>(T element, LinkType type, int target, int chapter, Rectangle bounds) where T : ButtonElement
        {
            element.Bounds = bounds;
            element.Link = new Link(type, target) { Chapter = chapter };
            return element;
        }

        [Fact]
        public void SavedMenuLoadsBackWithEveryProperty()
        {
            string dir = NewFolder();
            Project project = NewProject(dir);
            DiskMenu menu = new DiskMenu { Name = "Main", FocusColor = Color.FromArgb(200, 10, 20, 30), AudioFile = "loop.mp2", JumpBack = true };
            menu.Size = new Size(1024, 576);
            // The audio length is set from a time string, not from the file, which need not exist.
            menu.SetAudioLength("00:00:30");
            menu.BackgroundImageFile = NewImage(dir, "back.png");
            menu.BackgroundImage = Image.FromFile(menu.BackgroundImageFile);
            menu.LayoutNameItems.Add(new LanguageItem("de", "Hauptmenü"));
            menu.Elements.AddRange(new Element[] {
                Button(new TextElement(menu) { Text = "First line\nSecond line", Font = new Font("DejaVu Sans", 18F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Pixel),
                    TextColor = Color.Yellow, BackColor = Color.FromArgb(128, 0, 0, 255), Alignment = StringAlignment.Center, Shadow = true, Glow = true, GlowColor = Color.Red, InvertHighlight = true },
                    LinkType.Title, 1, 1, new Rectangle(10, 20, 300, 60)),
                Button(new ImageElement(menu) { ImageFile = NewImage(dir, "button.png"), StretchMode = ImageStretchMode.FitAll, AspectRatio = ImageAspectRatio.AR_16_9 },
                    LinkType.Menu, 0, 0, new Rectangle(400, 50, 100, 80)),
                Button(new CoverElement(menu) { ShadowColor = Color.FromArgb(90, 1, 2, 3), ImageFile = Path.Combine(dir, "button.png") }, LinkType.Title, 0, 0, new Rectangle(600, 300, 160, 120)) });
            project.DiskMenus.Add(menu);

            menu.Save();
            // The menu file goes in the project's folder, with the space in "Menu Test" replaced,
            // and is named after the menu.
            Assert.Equal(Path.Combine(Path.Combine(dir, "Menu_Test"), "Main.menu"), menu.XmlPath);
            DiskMenu read = DiskMenu.Load(project.ValidName, project.MenuFiles[0]);

            SameValues(menu, read);
            // Element types and their order must survive the save.
            Assert.Equal(new[] { typeof(TextElement), typeof(ImageElement), typeof(CoverElement) }, read.Elements.ConvertAll(e => e.GetType()));
            for (int k = 0; k < 3; k++)
            {
                SameValues(menu.Elements[k], read.Elements[k]);
                // Every loaded element must point back to the loaded menu, not to the original.
                Assert.Same(read, read.Elements[k].Menu);
            }
            TextElement t = (TextElement)read.Elements[0];
            // The link prints as "Title 1, Kap 1", and the newline inside the text is kept.
            Assert.Equal(new object[] { "Title 1, Kap 1", "First line\nSecond line", 18F }, new object[] { t.Link.ToString(), t.Text, t.Font.Size });
        }

        // every property (colours by ARGB, fonts, images by size, lists by their items) but the owner and the elements
        static void SameValues(object expected, object actual)
        {
            // Turns values into comparable ones: colours to ARGB, images to their size, fonts to
            // name, style, unit and size rounded to 3 places, and links or language lists to their
            // joined strings.
            Func<object, object> v = o => o is Color ? ((Color)o).ToArgb() : o is Image ? ((Image)o).Size
                : o is Font ? ((Font)o).Name + ((Font)o).Style + ((Font)o).Unit + Math.Round(((Font)o).Size, 3)
                : o is Link || o is List<LanguageItem> ? string.Join(",", o is Link ? new[] { o } : ((List<LanguageItem>)o).ToArray()) : o;
            // Menu and Elements are skipped: the owner would recurse, and the elements are
            // compared one by one by the caller.
            foreach (PropertyInfo p in expected.GetType().GetProperties())
                if (p.Name != "Menu" && p.Name != "Elements")
                    Assert.True(Equals(v(p.GetValue(expected)), v(p.GetValue(actual))), p.Name + ": " + v(p.GetValue(actual)));
        }

        [Fact]
        public void CloneIsIndependentAndOwnsItsElements()
        {
            DiskMenu menu = new DiskMenu { Name = "Main" };
            TextElement text = Button(new TextElement(menu) { Text = "Play" }, LinkType.Title, 2, 3, new Rectangle(1, 2, 3, 4));
            menu.Elements.Add(text);
            DiskMenu copy = (DiskMenu)menu.Clone();
            TextElement t = (TextElement)copy.Elements[0];
            // The cloned element belongs to the copy and carries the same text, bounds and link.
            Assert.Equal(new object[] { copy, "Play", text.Bounds, "Title 2, Kap 3" }, new object[] { t.Menu, t.Text, t.Bounds, t.Link.ToString() });
            t.LinkedTarget = 5;
            t.Text = "Changed";
            copy.Elements.Clear();
            // Changing the copy's element and clearing the copy's list must leave the original's
            // element, target and text as they were.
            Assert.Equal(new object[] { text, 2, "Play" }, new object[] { menu.Elements[0], text.LinkedTarget, text.Text });
        }

        [Fact]
        public void MenuListFindsMenusByNameAndKey()
        {
            MenuList list = new MenuList();
            DiskMenu main = new DiskMenu { Name = "Main" }, extras = new DiskMenu { Name = "Extras" };
            Assert.Null(list.StartupMenu);
            list.Add(main);
            list.Add(extras);
            // The first menu added becomes the startup menu until another is set.
            Assert.Same(main, list.StartupMenu);
            list.StartupMenu = extras;

            Assert.Equal(new[] { true, false }, new[] { list.Contains("Extras"), list.Contains("Nope") });
            Assert.Equal(new[] { 1, -1, 1, -1 }, new[] { list.IndexByKey("Extras"), list.IndexByKey("Nope"), list.IndexOf(extras), list.IndexOf(new DiskMenu()) });
            Assert.Equal(new[] { main, null }, new[] { list["Main"], list["Nope"] });
            DiskMenu other = new DiskMenu { Name = "Main" };
            // Setting by an existing name replaces that menu in place; a new name is appended,
            // giving Main, Extras, Chapters.
            list["Main"] = other;
            list["Chapters"] = new DiskMenu { Name = "Chapters" };
            Assert.Equal(new[] { other, extras, list["Chapters"] }, list);

            MenuList copy = (MenuList)list.Clone();
            // The clone's startup menu must be its own copy of Extras at index 1, not the original
            // object.
            Assert.True(copy.StartupMenu == copy[1] && copy[1] != extras);
        }

        /// <summary>
        /// A bare descriptor context that supplies only Instance, the button whose link the
        /// converters read.
        /// </summary>
        class Context : ITypeDescriptorContext
        {
            public object Instance { get; set; }
            public IContainer Container { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
            public object GetService(Type serviceType) { return null; }
        }

        static List<string> Listed(object button, string property)
        {
            TypeConverter converter = TypeDescriptor.GetProperties(button)[property].Converter;
            Context context = new Context { Instance = button };
            // The converter must offer a fixed list of values, with no free entry.
            Assert.True(converter.GetStandardValuesSupported(context) && converter.GetStandardValuesExclusive(context));
            List<string> result = new List<string>();
            foreach (object value in converter.GetStandardValues(context))
            {
                string text = converter.ConvertToString(context, value);
                // Each listed text must convert back to the same value.
                Assert.Equal(value, converter.ConvertFromString(context, text));
                result.Add(text);
            }
            return result;
        }

        [Fact]
        public void LinkConvertersListTitlesMenusAndChapters()
        {
            Project project = NewProject(NewFolder());
            project.DiskMenus.Add(new DiskMenu { Name = "Main" });
            project.DiskMenus.Add(new DiskMenu { Name = "Extras" });
            ButtonElement button = Button(new ButtonElement(), LinkType.Title, 1, 0, Rectangle.Empty);

            // Targets of a title link are the tracks, by title when one is set and by name
            // otherwise; chapters are those of target 1, The Feature.
            Assert.Equal(new[] { "0: Intro", "1: The Feature" }, Listed(button, "LinkedTarget"));
            Assert.Equal(new[] { "0: 00:00:00", "1: 00:10:00" }, Listed(button, "LinkedChapter"));
            // The link itself is expected to expose three editable properties.
            Assert.Equal(3, TypeDescriptor.GetConverter(button.Link).GetProperties(button.Link).Count);
            button.LinkedType = LinkType.Menu;
            Assert.Equal(new[] { "0: Main", "1: Extras" }, Listed(button, "LinkedTarget"));
            // A menu link has no chapters, so the list is empty.
            Assert.Empty(Listed(button, "LinkedChapter"));
        }

        [Fact]
        public void ChapterListForTitleFallsBackToAutomaticChapters()
        {
            // 25 * 60000 is 25 minutes in milliseconds; with no chapters and no automatic mode,
            // the list is just 0.
            VideoTrack track = new VideoTrack { ChapterList = new ChapterList(), Duration = 25 * 60000 };
            Assert.Equal(new List<double> { 0 }, LinkChapterConverter.CreateChapterListForTitle(track, 99));
            track.AutoChapterMode = VideoTrack.AutoChapterType.Min10;
            // With ten-minute chapters, 25 minutes gives starts at 0, 600 and 1200 seconds; a
            // limit of 2 keeps the first two.
            Assert.Equal(new List<double> { 0, 600, 1200 }, LinkChapterConverter.CreateChapterListForTitle(track, 99));
            Assert.Equal(new List<double> { 0, 600 }, LinkChapterConverter.CreateChapterListForTitle(track, 2));
        }

        [Fact]
        public void BitmapCopiesKeepPixelsInTheirFormats()
        {
            Bitmap source = new Bitmap(4, 2, PixelFormat.Format24bppRgb);
            // x runs over all 8 pixels: x % 4 is the column and x / 4 the row. Columns 0 and 1 are
            // red, 2 and 3 blue.
            for (int x = 0; x < 8; x++)
                source.SetPixel(x % 4, x / 4, x % 4 < 2 ? Color.Red : Color.Blue);
            Bitmap argb = (Bitmap)DiskMenu.CopyBitmap32(source), indexed = (Bitmap)DiskMenu.CopyBitmap(source);
            Assert.Equal(new[] { PixelFormat.Format32bppArgb, PixelFormat.Format8bppIndexed }, new[] { argb.PixelFormat, indexed.PixelFormat });
            foreach (Bitmap copy in new[] { argb, indexed })
                Assert.Equal(new[] { Color.Red.ToArgb(), Color.Blue.ToArgb() }, new[] { copy.GetPixel(1, 1).ToArgb(), copy.GetPixel(3, 0).ToArgb() });
        }

        [Fact]
        public void MenuChangesFollowTheNearestAspectRatioAndMarkTheProjectDirty()
        {
            DiskMenu menu = new DiskMenu { AspectRatio = AspectRatio.AR_16_9 };
            // A 16:9 menu gets a width of 1024 at the 576-line height.
            Assert.Equal(1024, menu.Size.Width);
            UndoController.Dirty = false;
            // 1000 by 576 (about 1.74) is nearest 16:9 (about 1.78), so the aspect ratio does not
            // change and the project stays clean.
            menu.Size = new Size(1000, 576);
            Assert.False(UndoController.Dirty);
            // 720 by 576 (1.25) is nearest 4:3 (about 1.33). The menu is expected to switch to
            // 4:3, widen to 768 and mark the project dirty.
            menu.Size = new Size(720, 576);
            Assert.Equal(new object[] { AspectRatio.AR_4_3, 768, true }, new object[] { menu.AspectRatio, menu.Size.Width, UndoController.Dirty });
        }
    }
}
