/*
 * Holds a disc menu: its name, background image, aspect ratio and size, focus colour, audio,
 * jump-back flag and its list of elements, and writes and reads it as XML by hand through
 * IXmlSerializable. Load deserializes a file from a project folder, remembers the project name and
 * points every element back at the menu; Save writes the menu to XmlPath under WorkingFolder
 * without an XML declaration. Property setters go through SetField and MarkChanged, so only a real
 * change of value sets the undo controller's dirty flag. CopyBitmap32 and CopyBitmap convert
 * images to 32-bit ARGB and to 8-bit indexed form, the latter building a palette of at most 256
 * colours.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

using TORBENIX.Basics;

namespace TORBENIX.Projects.DiskMenus
{
	#region DiskMenu
	/// <summary>
	/// A Disk-Menu
	/// </summary>
    [XmlRoot]
	public partial class DiskMenu : ICloneable, IXmlSerializable
	{
		#region Fields
		private List<LanguageItem> layoutNameItems;

		private string name;

		private string audioFile;
		private Image previewImage;
		private string backgroundImageFile;
		private Image backgroundImage;
		private AspectRatio aspectRatio;
		private Size size;
		private Color focusColor;

		private string jumpTitleKey;
		private string audioLength;
		private bool jumpBack;

		private ElementList elements;

		/// <summary>
		/// Set only by Load; WorkingFolder falls back to it when the menu is not in the current
		/// project's menu list.
		/// </summary>
		private string projectName;
		#endregion

		#region Constructors
		/// <summary>
		/// Create a new Disk-Menu
		/// </summary>
		public DiskMenu()
		{
			this.layoutNameItems = new List<LanguageItem>();
			this.elements = new ElementList();
			this.aspectRatio = AspectRatio.AR_4_3;
			// The width follows from the aspect ratio, while the height is the fixed menu height.
			this.size = new Size(VideoHandling.GetMenuWidth(this.aspectRatio), VideoHandling.MenuHeight);
		}
		#endregion

		#region Proprties
		[Browsable(false)]
		public List<LanguageItem> LayoutNameItems
		{
			get { return this.layoutNameItems; }
			set { this.layoutNameItems = value; }
		}

		[XmlAttribute]
		[Browsable(false)]
		public string Name
		{
			get { return this.name; }
			set
			{
				this.name = value;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public string ValidName
		{
			[DebuggerStepThrough()]
			get 
			{
				// A null name gives an empty string; each character the file system forbids in
				// file names becomes '_', so "a/b" yields "a_b".
				string validName = this.name ?? string.Empty;
				foreach (char c in Path.GetInvalidFileNameChars())
					validName = validName.Replace(c, '_');
				return validName;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public string WorkingFolder
		{
			get
			{
				// the folder of the project the menu belongs to: the current project's, else the one it was loaded from
				string project = this.projectName;
				Project current = ProjectManager.Current;
				// A menu listed in the current project uses that project's folder even if it was
				// loaded from another one; otherwise projectName is used, and with neither the
				// folder is ProjectsPath itself.
				if (current != null && current.DiskMenus != null && current.DiskMenus.IndexOf(this) != -1)
					project = current.ValidName;
				return Path.Combine(Project.ProjectsPath, project ?? string.Empty);
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public string XmlPath
		{
			// For a menu named "Main" this is the working folder plus "Main.menu".
			get { return Path.Combine(this.WorkingFolder, this.ValidName + ".menu"); }
		}

		[XmlIgnore]
		[Browsable(false)]
		public string Key
		{
			get
			{
				return this.name;
			}
			set
			{
				this.Name = value;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public Image PreviewImage
		{
			get { return this.previewImage; }
			set { this.previewImage = value; }
		}

		[XmlAttribute("BackgroundImage")]
		[Browsable(false)]
		public string BackgroundImageFile
		{
			get
			{
				return this.backgroundImageFile;
			}
			set
			{
				this.backgroundImageFile = value;
			}
		}
		[XmlIgnore]
		[Browsable(true)]
		public Image BackgroundImage
		{
			get { return this.backgroundImage; }
			set
			{
				this.backgroundImage = value;
			}
		}

		[XmlAttribute]
		[Browsable(true)]
		public AspectRatio AspectRatio
		{
			get { return this.aspectRatio; }
			set
			{
				// Changing the ratio recomputes only the width; the height stays as it was.
				if (SetField("aspectRatio", value, ref this.aspectRatio))
				{
					MarkChanged("aspectRatio");
					this.size.Width = TORBENIX.Basics.VideoHandling.GetMenuWidth(this.aspectRatio);
				}
			}
		}

		[XmlElement]
		[Browsable(false)]
		public Size Size
		{
			get { return this.size; }
			set
			{
				// The given size is not stored: only the ratio derived from it is set, which in
				// turn sets the width, so the height of value is ignored, and if the ratio does
				// not change nothing changes.
				this.AspectRatio = TORBENIX.Basics.VideoHandling.GetMenuRatio(value);
			}
		}

        [XmlAttribute]
        [Editor(typeof(Design.ColorEditorEx), typeof(UITypeEditor))]
		public Color FocusColor
		{
			get
			{
				return this.focusColor;
			}
			set
			{
				if (SetField("focusColor", value, ref this.focusColor))
				{
					MarkChanged("focusColor");
				}
			}
		}

		[XmlAttribute]
		public string AudioFile
		{
			get { return this.audioFile; }
			set
			{
				if (this.SetField("audioFile", value, ref this.audioFile))
				{
					MarkChanged("audioFile");
				}
			}
		}

		[XmlAttribute]
		public string AudioLength
		{
			// Read-only here; the value changes only through SetAudioLength or ReadXml.
			get { return this.audioLength; }
		}


		public void SetAudioLength(string length)
		{
			if (SetField("audioLength", length, ref this.audioLength))
				MarkChanged("Audiolänge ("+AudioLength+"-->"+length+")");
		}

		[Browsable(true)]
        [Description("Rücksprung ins Menü nach Titelende (True) oder start des nächsten Titel nach Ende des aktuellen Titels (False). Nur im Hauptmenü änderbar!")]
		[XmlAttribute]
		public bool JumpBack
		{
			get { return this.jumpBack; }
			set
			{
				if (SetField("jumpBack", value, ref this.jumpBack))
					MarkChanged("jumpBack");
			}
		}


		[XmlArray("Elements")]
		[XmlArrayItem(Type = typeof(TextElement))]
		[XmlArrayItem(Type = typeof(ImageElement))]
		[XmlArrayItem(Type = typeof(CoverElement))]
		[XmlArrayItem(Type = typeof(Element))]
		[Browsable(false)]
		public ElementList Elements
		{
			get { return this.elements; }
			set
			{
				this.elements = value;
			}
		}
		#endregion

		#region Methodes

		/// <summary>
		/// Create a copy of the current Disk-Menu.
		/// </summary>
		/// <returns>An object of type DiskMenu which is a copy of the current menu.</returns>
        public object Clone()
        {
            // MemberwiseClone copies references, so images, layoutNameItems and the other fields
            // stay shared with the original; only the element list is replaced by a new
            // ElementList built from the current one with the clone as its menu.
            DiskMenu result = (DiskMenu)this.MemberwiseClone();
            result.elements = new ElementList(elements, result);
            return result;
        }

		/// <summary>
		/// Reads a <see cref="DiskMenu"/> from Xml
		/// </summary>
		/// <param name="projectName">The name of the project that menu belongs to</param>
		/// <param name="fileName">The name of the file including ".dmnu.xml"</param>
		/// <returns>A <see cref="DiskMenu"/> that is deserialized from a specified <see cref="XmlTextReader"/></returns>
		public static DiskMenu Load(string projectName, string fileName)
		{
			// The file is looked up as ProjectsPath, then the project name, then fileName.
			string path = Path.Combine(Path.Combine(Project.ProjectsPath, projectName), fileName);
			using (StreamReader reader = new StreamReader(path, System.Text.Encoding.UTF8))
			{
				// Because DiskMenu implements IXmlSerializable, the serializer hands the reading
				// to ReadXml below.
				DiskMenu menu = (DiskMenu)new XmlSerializer(typeof(DiskMenu)).Deserialize(reader);
				// ReadXml cannot know the project, so its name is set here; LinkAllElements then
				// sets Menu on every element so each points at this instance.
				menu.projectName = projectName;
				menu.LinkAllElements();
				return menu;
			}
		}

        /// <summary>
        /// Link all Elements in the current menu
        /// </summary>
		public void LinkAllElements()
		{
			foreach (Element element in this.elements)
				element.Menu = this;
		}

		/// <summary>
		/// Save the current project-File to its Xml-File
		/// </summary>
		public void Save()
		{
			// Creates the folder when it is missing and does nothing when it already exists; the
			// writer then overwrites any existing file.
			Directory.CreateDirectory(this.WorkingFolder);
			using (StreamWriter stream = new StreamWriter(this.XmlPath, false, System.Text.Encoding.UTF8))
			{
				// This writer ignores WriteStartDocument, so the file gets no XML declaration.
				XmlTextWriterFormattedNoDeclaration writer = new XmlTextWriterFormattedNoDeclaration(stream);
				writer.Formatting = Formatting.Indented;
				new XmlSerializer(typeof(DiskMenu)).Serialize(writer, this);
				writer.Flush();
			}
		}

		/// <summary>
		/// Sets field to value when they differ; returns true when it changed.
		/// </summary>
		private bool SetField<T>(string name, T value, ref T field)
		{
			// Uses the type's default equality; the name argument is not used.
			if (EqualityComparer<T>.Default.Equals(field, value))
				return false;
			field = value;
			return true;
		}

		/// <summary>
		/// Reports a change of the menu (or one of its elements) to the project's undo state.
		/// </summary>
		internal void MarkChanged(string name)
		{
			// The name argument is not used here; every call only sets the dirty flag.
			UndoController.Dirty = true;
		}

		/// <summary>
		/// Create a copy of the source Image wich has a 32 Bit Color Depth
		/// </summary>
		/// <param name="source">The Image to copy</param>
		/// <returns>A copy of source which has 32bppArgb format</returns>
		public static Image CopyBitmap32(Image source)
		{
			// The source is drawn scaled onto a new ARGB bitmap of the same size; the caller owns
			// the result and the source is left untouched and undisposed.
			Bitmap result = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(result))
				g.DrawImage(source, new Rectangle(0, 0, result.Width, result.Height));
			return result;
		}
		/// <summary>
		/// Create a copy of the source Image wich has a 8 Bit Color Depth
		/// </summary>
		/// <param name="source">The Image to copy</param>
		/// <returns>A copy of source which has the a 8 Bit Indexed format</returns>
		public static Image CopyBitmap(Image source)
		{
			Rectangle rect = new Rectangle(0, 0, source.Width, source.Height);
			Bitmap argb = (Bitmap)CopyBitmap32(source);
			Bitmap result = new Bitmap(rect.Width, rect.Height, PixelFormat.Format8bppIndexed);
			// indexes maps an ARGB value to its palette index; colors holds the palette in order
			// of first appearance.
			Dictionary<int, int> indexes = new Dictionary<int, int>();
			List<int> colors = new List<int>();
			BitmapData src = argb.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			BitmapData dst = result.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
			// One row is copied at a time; row addresses come from Stride because a row in memory
			// can be longer than its pixels.
			int[] line = new int[rect.Width];
			byte[] indexLine = new byte[rect.Width];
			for (int y = 0; y < rect.Height; y++)
			{
				Marshal.Copy(new IntPtr(src.Scan0.ToInt64() + (long)y * src.Stride), line, 0, rect.Width);
				for (int x = 0; x < rect.Width; x++)
				{
					int index;
					// The first 256 distinct colours each get their own entry; a later new colour
					// is mapped to the nearest existing entry, and that choice is cached so the
					// search runs once per colour. An image with 300 colours thus shares entries
					// among its last 44 colours.
					if (!indexes.TryGetValue(line[x], out index))
					{
						// a new colour gets its own palette entry; when the palette is full the nearest entry is used
						index = colors.Count < 256 ? colors.Count : NearestColor(colors, line[x]);
						// Only a colour given the next free slot extends the palette; a mapped
						// colour never does.
						if (index == colors.Count)
							colors.Add(line[x]);
						indexes[line[x]] = index;
					}
					indexLine[x] = (byte)index;
				}
				Marshal.Copy(indexLine, 0, new IntPtr(dst.Scan0.ToInt64() + (long)y * dst.Stride), rect.Width);
			}
			// Both bitmaps are unlocked before the palette is set, and the temporary 32-bit copy
			// is disposed.
			argb.UnlockBits(src);
			result.UnlockBits(dst);
			argb.Dispose();
			// Palette returns a copy, so it must be assigned back for the new entries to take
			// effect; entries past colors.Count keep the bitmap's initial values.
			ColorPalette palette = result.Palette;
			for (int i = 0; i < colors.Count && i < palette.Entries.Length; i++)
				palette.Entries[i] = Color.FromArgb(colors[i]);
			result.Palette = palette;
			return result;
		}

		private static int NearestColor(List<int> colors, int argb)
		{
			Color c = Color.FromArgb(argb);
			int best = 0;
			long bestDistance = long.MaxValue;
			for (int i = 0; i < colors.Count; i++)
			{
				Color p = Color.FromArgb(colors[i]);
				// Squared distance over alpha, red, green and blue; the largest sum, 4 × 255²,
				// fits easily. Because of the strict comparison, ties keep the lower index.
				long distance = (long)(c.A - p.A) * (c.A - p.A) + (c.R - p.R) * (c.R - p.R) + (c.G - p.G) * (c.G - p.G) + (c.B - p.B) * (c.B - p.B);
				if (distance < bestDistance)
				{
					best = i;
					bestDistance = distance;
				}
			}
			return best;
		}
		#region IXmlSerializable Member

		public XmlSchema GetSchema()
		{
			return null;
		}
		public void ReadXml(XmlReader reader)
		{
			// Moves to the root element so its attributes can be read.
			reader.MoveToContent();
			this.name = reader.GetAttribute("Name");
			this.backgroundImageFile = reader.GetAttribute("BackgroundImage");
			// Missing or unreadable attributes fall back to the defaults passed to the Element
			// helpers.
			this.aspectRatio = Element.ReadValue(reader.GetAttribute("AspectRatio"), AspectRatio.AR_4_3);
			this.focusColor = Element.ReadColor(reader.GetAttribute("FocusColor"), Color.Empty);
			this.audioFile = reader.GetAttribute("AudioFile");
			this.audioLength = reader.GetAttribute("AudioLength");
			this.jumpBack = Element.ReadBool(reader.GetAttribute("JumpBack"), false);
			// The lists are replaced, so reading into an existing menu does not append to its old
			// contents.
			this.layoutNameItems = new List<LanguageItem>();
			this.elements = new ElementList();
			// A path that is not found is skipped silently; the image is copied so the file itself
			// is released once the using block disposes it.
			if (this.backgroundImageFile != null && File.Exists(this.backgroundImageFile))
				using (Image image = Image.FromFile(this.backgroundImageFile))
					this.backgroundImage = CopyBitmap32(image);

			// An empty root has no end tag, so this must be checked before ReadStartElement and
			// the method returns early.
			bool empty = reader.IsEmptyElement;
			reader.ReadStartElement();
			if (empty)
				return;
			// Children are read in any order; unknown ones are skipped.
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				if (reader.LocalName == "Size")
				{
					// Width and Height default to 0, and the field is set directly, so the aspect
					// ratio is not recalculated from it.
					this.size = new Size(Element.ReadValue(reader.GetAttribute("Width"), 0), Element.ReadValue(reader.GetAttribute("Height"), 0));
					reader.Skip();
				}
				else if (reader.LocalName == "LayoutNameItems" && !reader.IsEmptyElement)
				{
					reader.ReadStartElement();
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						string language = reader.GetAttribute("Lang");
						// ReadElementContentAsString also moves past the item, which keeps the
						// loop advancing.
						this.layoutNameItems.Add(new LanguageItem(language, reader.ReadElementContentAsString()));
					}
					reader.ReadEndElement();
				}
				else if (reader.LocalName == "Elements" && !reader.IsEmptyElement)
				{
					reader.ReadStartElement();
					// Each child's tag is taken as a type name in Element's namespace and
					// assembly, so a tag such as "TextElement" creates that class; an unknown tag
					// throws because of the true argument, and each element type needs a
					// parameterless constructor.
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// the element name is the type of the element
						Element element = (Element)Activator.CreateInstance(typeof(Element).Assembly.GetType(typeof(Element).Namespace + "." + reader.LocalName, true));
						element.Menu = this;
						// The subtree confines element.ReadXml to this one element; after it is
						// closed the outer reader rests on the element's end tag, or on the
						// element itself if it was empty, and Read moves past it.
						XmlReader subtree = reader.ReadSubtree();
						subtree.MoveToContent();
						element.ReadXml(subtree);
						subtree.Close();
						reader.Read();
						this.elements.Add(element);
					}
					reader.ReadEndElement();
				}
				else
					reader.Skip();
			}
			reader.ReadEndElement();
		}
		public void WriteXml(XmlWriter writer)
		{
			// Null strings are left out and read back as null.
			if (this.name != null) writer.WriteAttributeString("Name", this.name);
			if (this.backgroundImageFile != null) writer.WriteAttributeString("BackgroundImage", this.backgroundImageFile);
			writer.WriteAttributeString("AspectRatio", this.aspectRatio.ToString());
			writer.WriteAttributeString("FocusColor", Element.WriteValue(this.focusColor));
			if (this.audioFile != null) writer.WriteAttributeString("AudioFile", this.audioFile);
			if (this.audioLength != null) writer.WriteAttributeString("AudioLength", this.audioLength);
			writer.WriteAttributeString("JumpBack", Element.WriteValue(this.jumpBack));

			// Size, LayoutNameItems and Elements are always written, even when empty, in the order
			// ReadXml accepts.
			writer.WriteStartElement("Size");
			writer.WriteAttributeString("Width", this.size.Width.ToString(InOut.NFI));
			writer.WriteAttributeString("Height", this.size.Height.ToString(InOut.NFI));
			writer.WriteEndElement();

			writer.WriteStartElement("LayoutNameItems");
			if (this.layoutNameItems != null)
				foreach (LanguageItem item in this.layoutNameItems)
				{
					writer.WriteStartElement("LanguageItem");
					if (item.Language != null) writer.WriteAttributeString("Lang", item.Language);
					writer.WriteString(item.Text);
					writer.WriteEndElement();
				}
			writer.WriteEndElement();

			writer.WriteStartElement("Elements");
			if (this.elements != null)
				foreach (Element element in this.elements)
				{
					// The tag is the element's runtime type name, which ReadXml turns back into
					// the type.
					writer.WriteStartElement(element.GetType().Name);
					element.WriteXml(writer);
					writer.WriteEndElement();
				}
			writer.WriteEndElement();
		}
		#endregion
		#endregion
	}
	#endregion
	#region XmlTextWriterFormattedNoDeclaration
	/// <summary>
	/// An indenting-capable XmlTextWriter that writes no XML declaration.
	/// </summary>
	public class XmlTextWriterFormattedNoDeclaration : XmlTextWriter
	{
		public XmlTextWriterFormattedNoDeclaration(TextWriter w)
			: base(w)
		{ }

		/// <summary>
		/// Left empty so no declaration is written.
		/// </summary>
		public override void WriteStartDocument()
		{ }
	}
	#endregion
}
