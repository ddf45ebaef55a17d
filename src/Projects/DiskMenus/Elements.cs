/*
 * Models the elements of a disc menu: a base element with bounds and an owning menu, a button
 * carrying a link, an image button that loads its picture from a file, and a cover image with a
 * shadow colour. Each level writes and reads its values as XML attributes through
 * IXmlSerializable. Each level also extends Clone by calling the base Clone and copying its own
 * values. The base Clone creates the runtime type through a public parameterless constructor, so
 * every subclass needs one. Static helpers parse and format values with InOut.NFI.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Windows.Forms.Design;
using TORBENIX.Basics;

namespace TORBENIX.Projects.DiskMenus
{
    public class Element : IXmlSerializable, IDisposable, ICloneable
    {
        private Rectangle bounds = new Rectangle();
        /// <summary>
        /// The owning menu. It is null for an element not attached to a menu, in which case
        /// MarkChanged reports to UndoController instead.
        /// </summary>
        private DiskMenu menu;

        public Element()
        {
        }

        public Element(DiskMenu menu)
        {
            this.menu = menu;
        }

        public Rectangle Bounds
        {
            get { return bounds; }
            set { bounds = value; }
        }

        [Browsable(false)]
        public DiskMenu Menu
        {
            get { return this.menu; }
            set { this.menu = value; }
        }

        /// <summary>
        /// Only detaches the element from its menu's Elements; the menu reference itself is kept.
        /// </summary>
        public void Dispose()
        {
            if (this.menu != null)
                this.menu.Elements.Remove(this);
        }

        #region Defaults and value helpers
        public static Font DefaultFont
        {
            // Returns a new Font on each call, which the caller owns and should dispose.
            get { return new Font("Arial", 24F, FontStyle.Regular, GraphicsUnit.Pixel); }
        }

        public static Color DefaultTextColor
        {
            get { return Color.White; }
        }

        public static Color DefaultMenuColor
        {
            get { return Color.Transparent; }
        }

        public static Color DefaultGlowColor
        {
            get { return Color.Black; }
        }

        /// <summary>
        /// Copies every value of other (an element of the same type) into this element; the link is copied, not shared.
        /// </summary>
        protected void CopyValueFrom(Element other)
        {
            // Walks from the runtime type of other up to object, because DeclaredOnly returns only
            // the fields declared at each level; this is how private fields of base classes are
            // reached. Values other than Link are copied as they are, so reference-type fields
            // such as an Image end up shared. SetValue throws if this is not of a type that
            // declares those fields.
            for (Type type = other.GetType(); type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(other);
                    if (value is Link)
                        value = ((Link)value).Clone();
                    field.SetValue(this, value);
                }
            }
        }

        protected internal static Color ReadColor(string value, Color defaultValue)
        {
            int argb;
            // Null, empty or non-integer text returns defaultValue; -1 gives opaque white, with
            // all four ARGB bytes at 255.
            if (int.TryParse(value, System.Globalization.NumberStyles.Integer, InOut.NFI, out argb))
                return Color.FromArgb(argb);
            return defaultValue;
        }

        protected internal static bool ReadBool(string value, bool defaultValue)
        {
            bool result;
            // bool.TryParse accepts True or False in any letter case; anything else falls back to
            // the default.
            return bool.TryParse(value, out result) ? result : defaultValue;
        }

        protected internal static T ReadValue<T>(string value, T defaultValue)
        {
            // Unlike ReadColor and ReadBool, this throws on text that is present but cannot be
            // parsed.
            if (string.IsNullOrEmpty(value))
                return defaultValue;
            // Parses enum values by member name, which matches what WriteValue produces for an
            // enum through Convert.ToString.
            if (typeof(T).IsEnum)
                return (T)Enum.Parse(typeof(T), value);
            return (T)Convert.ChangeType(value, typeof(T), InOut.NFI);
        }

        protected internal static string WriteValue<T>(T value)
        {
            // Colours are written as ARGB integers so that ReadColor can read them back. The cast
            // goes through object because a generic T cannot be cast to Color directly.
            if (value is Color)
                return ((Color)(object)value).ToArgb().ToString(InOut.NFI);
            return Convert.ToString(value, InOut.NFI);
        }

        /// <summary>
        /// Sets field to value when they differ; returns true when it changed.
        /// </summary>
        protected bool SetField<T>(string name, T value, ref T field)
        {
            // Does not call MarkChanged itself; the caller decides whether to report the change.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            return true;
        }

        /// <summary>
        /// Reports a change of the named value to the menu (or, without a menu, to the project's undo state).
        /// </summary>
        protected void MarkChanged(string name)
        {
            if (this.menu != null)
                this.menu.MarkChanged(name);
            else
                UndoController.Dirty = true;
        }
        #endregion

        #region ICloneable Member

        public virtual object Clone()
        {
            // The clone refers to the same menu but is not added to that menu's Elements here.
            Element clone = (Element)Activator.CreateInstance(this.GetType());
            clone.Bounds = this.Bounds;
            clone.Menu = this.Menu;

            return clone;
        }
        #endregion


        #region IXmlSerializable Members
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return (null);
        }

        public virtual void ReadXml(XmlReader reader)
        {
            this.bounds = new Rectangle(ReadValue(reader.GetAttribute("X"), 0), ReadValue(reader.GetAttribute("Y"), 0),
                ReadValue(reader.GetAttribute("Width"), 0), ReadValue(reader.GetAttribute("Height"), 0));
        }

        /// <summary>
        /// Writes attributes only; the enclosing element is written by whoever serializes this
        /// object.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("X", this.bounds.X.ToString(InOut.NFI));
            writer.WriteAttributeString("Y", this.bounds.Y.ToString(InOut.NFI));
            writer.WriteAttributeString("Width", this.bounds.Width.ToString(InOut.NFI));
            writer.WriteAttributeString("Height", this.bounds.Height.ToString(InOut.NFI));
        }
        #endregion
    }

    public class ButtonElement : Element
    {
        private int id;
        private Link link;

        public ButtonElement()
        {
            // Every button starts with its own new Link, so the Linked properties have a link to
            // work on.
            this.link = new Link();
        }

        public ButtonElement(DiskMenu menu) : base(menu)
        {
            this.link = new Link();
        }

        #region ICloneable Member

        public override object Clone()
        {
            // base.Clone already creates a ButtonElement with a new Link. That link is replaced by
            // a copy of this link, so the clone never shares it.
            ButtonElement clone = (ButtonElement)base.Clone();
            clone.ID = this.ID;
            clone.Link = (Link)this.Link.Clone();

            return clone;
        }
        #endregion


        #region Property Members

        [Browsable(false)]
        public int ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        [Browsable(false)]
        public Link Link
        {
            get { return this.link; }
            set { this.link = value; }
        }
        
        /// <summary>
        /// LinkedType, LinkedTarget and LinkedChapter read and write the fields of the current Link
        /// in place. They are the browsable way to edit Link, which is itself hidden from the
        /// property browser.
        /// </summary>
        [Browsable(true)]
        public LinkType LinkedType
        {
            get { return this.link.Type; }
            set { this.link.Type = value; }
        }

        [Browsable(true)]
        [TypeConverter(typeof(LinkTargetConverter))]
        public int LinkedTarget
        {
            get { return this.link.Target; }
            set { this.link.Target = value; }
        }


        [TypeConverter(typeof(LinkChapterConverter))]
        [Browsable(true)]
        public int LinkedChapter
        {
            get { return this.link.Chapter; }
            set { this.link.Chapter = value; }
        }
        #endregion

        #region IXmlSerializable members
        public override void ReadXml(XmlReader reader)
        {
            // Does not call base.ReadXml; it reads the same X, Y, Width and Height attributes
            // itself with Convert.ToInt32. That turns a missing attribute into 0 but throws on
            // non-numeric text.
            Rectangle bounds = new Rectangle();

            bounds.X = Convert.ToInt32(reader.GetAttribute("X"), InOut.NFI);
            bounds.Y = Convert.ToInt32(reader.GetAttribute("Y"), InOut.NFI);
            bounds.Width = Convert.ToInt32(reader.GetAttribute("Width"), InOut.NFI);
            bounds.Height = Convert.ToInt32(reader.GetAttribute("Height"), InOut.NFI);
            this.Bounds = bounds;
            
            this.ID = Convert.ToInt32(reader.GetAttribute("LinkId"), InOut.NFI);
            Link link = new Link();
            // Enum.Parse throws when LinkType is missing or is not a LinkType member name;
            // WriteXml writes that name.
            link.Type = (LinkType)Enum.Parse(typeof(LinkType), reader.GetAttribute("LinkType"));
            link.Target = Convert.ToInt32(reader.GetAttribute("LinkTarget"), InOut.NFI);
            link.Chapter = Convert.ToInt32(reader.GetAttribute("LinkChapter"), InOut.NFI);
            this.Link = link;
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            writer.WriteAttributeString("LinkId", this.ID.ToString(InOut.NFI));
            writer.WriteAttributeString("LinkType", this.Link.Type.ToString());
            writer.WriteAttributeString("LinkTarget", this.Link.Target.ToString(InOut.NFI));
            writer.WriteAttributeString("LinkChapter", this.Link.Chapter.ToString(InOut.NFI));
        }
        #endregion
    }

    public class ImageElement : ButtonElement
    {
        private string imageFile;
        private Image image;
        private ImageStretchMode stretchMode;
        private ImageAspectRatio aspectRatio;

        public ImageElement()
        {
        }

        public ImageElement(DiskMenu menu) : base(menu)
        {
        }

        #region ICloneable members

        public override object Clone()
        {
            ImageElement clone = (ImageElement)base.Clone();
            // Setting ImageFile loads the file again, but the next line replaces that image, so
            // the clone shares this element's Image object.
            clone.ImageFile = this.ImageFile;
            clone.Image = this.Image;
            clone.StretchMode = this.StretchMode;
            clone.AspectRatio = this.AspectRatio;

            return clone;
        }

        #endregion
        #region Property members

        [Browsable(true)]
        [Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
        public string ImageFile
        {
            get { return this.imageFile; }
            set
            {
                this.imageFile = value;
                // A null path, or a file that does not exist, clears Image; an existing file is
                // loaded at once. The extension test ignores letter case.
                if ((this.imageFile != null) && File.Exists(this.imageFile))
                {
                    Image img;
                    if (this.imageFile.ToLower().EndsWith(".tiff") 
                        || this.imageFile.ToLower().EndsWith(".tif"))
                    {
                        // Image.FromFile keeps the file open while the image lives, so a TIFF is
                        // re-encoded as PNG into memory and the file-backed image is disposed. The
                        // memory stream stays open because an image read from a stream needs it
                        // for its whole lifetime.
                        img = Image.FromFile(this.imageFile);
                        
                        MemoryStream memStrm = new MemoryStream();
                        img.Save(memStrm, ImageFormat.Png);
                        img.Dispose();
                        memStrm.Position = 0;
                        
                        this.Image =Image.FromStream(memStrm);
                    }
                    else
                    {
                        // Other formats stay backed by their file, which remains open while the
                        // image is in use.
                        this.Image = Bitmap.FromFile(this.imageFile);
                    }
                }
                else
                    this.Image = null;
            }
        }

        [Browsable(true)]
        public Image Image
        {
            get { return this.image;  }
            // Settable only here and in subclasses, so outside code changes the picture through
            // ImageFile.
            protected set { this.image = value; }
        }

        [Browsable(true)]
        public ImageStretchMode StretchMode
        {
            get { return this.stretchMode; }
            set { this.stretchMode = value; }
        }

        [Browsable(true)]
        public ImageAspectRatio AspectRatio
        {
            get { return this.aspectRatio; }
            set { this.aspectRatio = value; }
        }
        #endregion
        #region IXmlSerializable members

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);

            // Goes through the ImageFile setter and loads the file. WriteXml stores a null path as
            // an empty string, which loads nothing because File.Exists is false for it.
            this.ImageFile = reader.GetAttribute("Path");
            // Both enums are parsed by member name and throw if their attribute is missing or
            // unknown.
            this.StretchMode = (ImageStretchMode)Enum.Parse(typeof(ImageStretchMode), reader.GetAttribute("StretchMode"));
            this.AspectRatio = (ImageAspectRatio)Enum.Parse(typeof(ImageAspectRatio), reader.GetAttribute("AspectRatio"));
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            writer.WriteAttributeString("Path", this.ImageFile==null ? "" : this.ImageFile);
            writer.WriteAttributeString("StretchMode", this.StretchMode.ToString());
            writer.WriteAttributeString("AspectRatio", this.AspectRatio.ToString());
        }
        #endregion
    }

    public class CoverElement : ImageElement
    {
        private Color shadowColor;

        public CoverElement()
        {
        }

        public CoverElement(DiskMenu menu) : base(menu)
        {
        }

        #region ICloneable members

        public override object Clone()
        {
            CoverElement clone = (CoverElement)base.Clone();
            clone.ShadowColor = this.ShadowColor;
            
            return clone;
        }

        #endregion
        #region Property Members

        [Editor(typeof(Design.ColorEditorEx), typeof(UITypeEditor))]
        public Color ShadowColor
        {
            get { return this.shadowColor; }
            set { this.shadowColor = value; }
        }
        #endregion

        #region IXmlSerializable members

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);

            // A missing attribute converts to 0, which FromArgb turns into fully transparent
            // black.
            this.ShadowColor = Color.FromArgb(Convert.ToInt32(reader.GetAttribute("ShadowColor"), InOut.NFI));
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            writer.WriteAttributeString("ShadowColor", this.ShadowColor.ToArgb().ToString(InOut.NFI));
        }
        #endregion
    }
}
