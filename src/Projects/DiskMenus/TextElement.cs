/*
 * Defines a menu button that shows text with its own font, colours, alignment, shadow and glow,
 * plus a Link that names a jump target by type, index and chapter. Three type converters let the
 * property grid expand a link and offer the current project's titles, menus and chapters as
 * indexed choices. TextElement's WriteXml stores only settings that differ from the defaults as
 * attributes, then a Font child and a Text child, and ReadXml expects exactly that order. Setters
 * report real changes through SetField and MarkChanged, except Text, which reports every
 * assignment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TORBENIX.Projects.DiskMenus
{
	#region TextElement
	/// <summary>
	/// A Text Area on the Disk-Menu
	/// </summary>
	[DefaultProperty("Text")]
	public class TextElement : ButtonElement
	{
		#region Fields
		private string text;
		private Font font;
		private Color textColor;
		private Color backColor;

		private bool invertHighlight;
		private bool shadow;
		private StringAlignment alignment;
		private Color glowColor;
		private bool glow;
		#endregion

		#region Constructors
		/// <summary>
		/// Create a new Instance of TextElement with default values
		/// </summary>
		public TextElement()
			: this(null)
		{ }

		/// <summary>
		/// Create a new Instance of TextElement, which belongs to the specified menu
		/// </summary>
		/// <param name="menu">The Menu to associate the Text-Element with, or null.</param>
		public TextElement(DiskMenu menu)
			: base(menu)
		{
			// WriteXml omits attributes equal to these defaults, so an absent attribute on reading
			// leaves the value set here.
			this.font = Element.DefaultFont;
			this.textColor = Element.DefaultTextColor;
			this.backColor = Element.DefaultMenuColor;
			this.glowColor = Element.DefaultGlowColor;
			this.text = "";
			this.alignment = StringAlignment.Near;
		}
		#endregion

		#region Methodes
		#region Clone
		/// <summary>
		/// Create a Copy of the Element.
		/// </summary>
		/// <returns>A new instance of Element which is a copy of the Current Element.</returns>
		public override object Clone()
		{
			// The copy is tied to the same menu as this element.
			TextElement result = new TextElement(this.Menu);
			result.CopyValueFrom(this);
			return result;
		}
		#endregion

		#region ReadXml
		/// <summary>
		/// Write overridden Properties from Xml
		/// </summary>
		/// <param name="reader">A <see cref="XmlReader"/> to read from</param>
		public override void ReadXml(XmlReader reader)
		{
			// Attributes not in the switch, including any the base class reads, are passed over
			// because there is no default case.
			base.ReadXml(reader);
			string value;
			while (reader.MoveToNextAttribute())
			{
				value = reader.Value;
				switch (reader.Name)
				{
					case "TextColor":
						// A present but unreadable colour becomes default(Color), not the
						// constructor's default.
						this.textColor = ReadColor(value, default(Color));
						break;
					case "BackColor":
						this.backColor = ReadColor(value, default(Color));
						break;
					case "InvertHighlight":
						this.invertHighlight = ReadBool(value, false);
						break;
					case "Shadow":
						this.shadow = ReadBool(value, false);
						break;
					case "Alignment":
						this.alignment = ReadValue(value, StringAlignment.Near);
						break;
					case "GlowColor":
						this.glowColor = ReadColor(value, default(Color));
						break;
					case "Glow":
						this.glow = ReadBool(value, false);
						break;
				}
			}
			// Read leaves the attributes and moves into the content; MoveToContent skips
			// whitespace to the first child.
			reader.Read();
			reader.MoveToContent();

			// Font Element
			if (reader.LocalName == "Font")
			{
				// A missing Name gives an empty family name; a missing Size leaves 0, which the
				// Font constructor rejects, and an unreadable Size falls back to 5.
				string name = string.Empty;
				float size = 0;
				FontStyle style = FontStyle.Regular;
				while (reader.MoveToNextAttribute())
				{
					value = reader.Value;
					switch (reader.Name)
					{
						case "Name":
							name = value;
							break;
						case "Size":
							size = ReadValue(value, 5F);
							break;
						case "Style":
							style = ReadValue(value, FontStyle.Regular);
							break;
					}
				}
				// The stored size is the pixel size × 100 / 72, so a stored 50 becomes a 36-pixel
				// font.
				this.font = new Font(name, size * 72F / 100F, style, GraphicsUnit.Pixel);

				reader.Read();
				reader.MoveToContent();
			}

			// The Text child is optional; without it the text keeps its current value.
			if (reader.LocalName == "Text")
			{
				string result = "";
				int counter = 0;
				// An empty Text element has no content and yields an empty string.
				bool endOfText = reader.IsEmptyElement;
				while (!endOfText)
				{
					reader.Read();
					switch (reader.NodeType)
					{
						case XmlNodeType.Text:
							// Text nodes separated by other nodes, such as comments, are joined
							// with "\n"; line breaks inside one node are kept as the reader
							// returns them, and whitespace-only content is not a Text node and is
							// ignored.
							if (counter == 0)
								result = reader.Value;
							else
								result += "\n" + reader.Value;
							counter++;
							break;
						case XmlNodeType.EndElement:
							endOfText = true;
							break;
					}
				}
				this.text = result;
				// Moves past the Text end tag.
				reader.Read();
			}
			reader.MoveToContent();
		}
		#endregion

		#region WriteXml
		/// <summary>
		/// Write overridden Properties into the specified <see cref="XmlWriter"/>
		/// </summary>
		/// <param name="writer">A <see cref="XmlWriter"/> to write to.</param>
		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);

			#region Element Attributes
			// Only values that differ from the defaults are written, which keeps files short and
			// relies on the constructor's defaults when reading.
			if (this.textColor != Element.DefaultTextColor) writer.WriteAttributeString("TextColor", WriteValue(this.textColor));
			if (this.backColor != Element.DefaultMenuColor) writer.WriteAttributeString("BackColor", WriteValue(this.backColor));
			if (this.invertHighlight != false) writer.WriteAttributeString("InvertHighlight", WriteValue(invertHighlight));
			if (this.shadow) writer.WriteAttributeString("Shadow", WriteValue(this.shadow));
			if (this.alignment != StringAlignment.Near) writer.WriteAttributeString("Alignment", WriteValue(this.alignment));
			if (this.glowColor != Element.DefaultGlowColor) writer.WriteAttributeString("GlowColor", WriteValue(this.glowColor));
			if (this.glow) writer.WriteAttributeString("Glow", WriteValue(this.glow));
			#endregion

			// Font Element
			writer.WriteStartElement("Font");
			writer.WriteAttributeString("Name", this.font.FontFamily.Name);
			// The size is written in the font's own unit × 100 / 72 with the round-trip format
			// "R", so a 36-pixel font is written as 50; the style appears only when it is not
			// Regular.
			writer.WriteAttributeString("Size", (this.font.Size * 100F / 72F).ToString("R", TORBENIX.Basics.InOut.NFI));
			if (this.font.Style != FontStyle.Regular) writer.WriteAttributeString("Style", this.font.Style.ToString());
			writer.WriteEndElement();

			// WriteElementString escapes the text, so markup characters survive the round trip.
			writer.WriteElementString("Text", this.text);
		}
		#endregion
		#endregion

		#region Properties
		[Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(UITypeEditor))]
		public string Text
		{
			get { return this.text; }
			set
			{
				// Unlike the other setters, this one reports a change on every assignment, even of
				// an equal string.
				this.MarkChanged("text");
				this.text = value;
			}
		}

		public Font Font
		{
			get { return this.font; }
			set
			{
				if (this.SetField("font", value, ref this.font))
				{
					MarkChanged("font");
				}
			}
		}

		[Editor(typeof(Design.ColorEditorEx), typeof(UITypeEditor))]
		public Color TextColor
		{
			get { return this.textColor; }
			set
			{
				if (SetField("textColor", value, ref this.textColor))
					this.MarkChanged("textColor");
			}
		}

		[Editor(typeof(Design.ColorEditorEx), typeof(UITypeEditor))]
		public Color BackColor
		{
			get { return this.backColor; }
			set
			{
				if (SetField("backColor", value, ref this.backColor))
					this.MarkChanged("backColor");
			}
		}

		public bool InvertHighlight
		{
			get { return this.invertHighlight; }
			set
			{
				if (SetField("invertHighlight", value, ref this.invertHighlight))
					MarkChanged("invertHighlight");
			}
		}

		public bool Shadow
		{
			get { return this.shadow; }
			set
			{
				if (SetField("shadow", value, ref this.shadow))
					MarkChanged("shadow");
			}
		}

		public StringAlignment Alignment
		{
			get { return this.alignment; }
			set
			{
				if (SetField("alignment", value, ref this.alignment))
				{
					MarkChanged("alignment");
				}
			}
		}

		[Editor(typeof(Design.ColorEditorEx), typeof(UITypeEditor))]
		public Color GlowColor
		{
			get { return this.glowColor; }
			set
			{
				if (SetField("glowColor", value, ref this.glowColor))
					MarkChanged("glowColor");
			}
		}

		public bool Glow
		{
			get { return this.glow; }
			set
			{
				if (SetField("glow", value, ref this.glow))
					MarkChanged("glow");
			}
		}
		#endregion
	}
	#endregion

	#region Link
	[TypeConverter(typeof(LinkConverter))]
	public class Link
	{
		#region Fields
		private LinkType type;
		private int target;
		private int chapter;
		#endregion

		#region Constructors
		public Link()
		{ }

		/// <summary>
		/// Copies type, target and chapter.
		/// </summary>
		public Link(Link other)
			: this(other.type, other.target)
		{
			this.chapter = other.chapter;
		}

		public Link(LinkType type, int target)
		{
			this.type = type;
			this.target = target;
		}
		#endregion

		#region Properties
		[XmlAttribute]
		public LinkType Type
		{
			get { return this.type; }
			set
			{
				this.type = value;
			}
		}

		[TypeConverter(typeof(LinkTargetConverter))]
		[XmlAttribute]
		public int Target
		{
			get { return this.target; }
			set
			{
				this.target = value;
			}
		}

		[TypeConverter(typeof(LinkChapterConverter))]
		[XmlAttribute]
		public int Chapter
		{
			get { return this.chapter; }
			set
			{
				this.chapter = value;
			}
		}
		#endregion

		public object Clone()
		{
			return new Link(this);
		}

		/// <summary>
		/// A title link with target 2 and chapter 3 gives "Title 2, Kap 3", a menu link with target
		/// 1 gives "Menu 1", and any other type gives just the type name.
		/// </summary>
		public override string ToString()
		{
			string result;
			result = this.Type.ToString();
			if (this.Type == LinkType.Title) result += " " + this.Target;
			if (this.Type == LinkType.Menu) result += " " + this.Target;
			if (this.Type == LinkType.Title)
				result += ", Kap " + this.Chapter;
			return result;
		}
	}
	#endregion
	#region LinkConverter
	public class LinkConverter : TypeConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Exposes the link's own properties, so the property grid can expand a Link into Type,
			// Target and Chapter.
			return TypeDescriptor.GetProperties(value, attributes);
		}
	}
	#endregion

	#region LinkTargetConverter
	public class LinkTargetConverter : StringConverter
	{
		/// <summary>
		/// Remembers the type of the last link seen, so names can still be listed when the context
		/// provides no link.
		/// </summary>
		private LinkType targetType;

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return base.GetPropertiesSupported(context);
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			return base.GetProperties(context, value, attributes);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		/// <summary>
		/// The choices are the indexes 0 to n−1 of the names GetNames returns; the converter shows
		/// them as "index: name".
		/// </summary>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			List<int> values = new List<int>();
			for (int i = 0; i < this.GetNames(context).Count; i++)
				values.Add(i);
			return new StandardValuesCollection(values);
		}
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// "3: Intro" and "3" both give 3; text before the colon that is not a number throws a
		/// FormatException.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			// "3: name" -> 3
			if (value is string)
				return Convert.ToInt32(((string)value).Split(':')[0].Trim(), TORBENIX.Basics.InOut.NFI);
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is int)
			{
				List<string> names = this.GetNames(context);
				int index = (int)value;
				// With names ["A", "B"], 1 becomes "1: B"; an index outside the list is shown as
				// the bare number.
				return index >= 0 && index < names.Count ? index + ": " + names[index] : index.ToString(TORBENIX.Basics.InOut.NFI);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		private Link GetParent(ITypeDescriptorContext context)
		{
			return LinkChapterConverter.GetLink(context);
		}

		/// <summary>
		/// The titles (recordings) or menus of the current project the link can target, by index.
		/// </summary>
		private List<string> GetNames(ITypeDescriptorContext context)
		{
			// Titles use their Title, falling back to Name when it is empty; menus use their Name;
			// any other link type, or no current project, gives an empty list and so no choices.
			Link link = GetParent(context);
			if (link != null)
				this.TargetType = link.Type;
			List<string> names = new List<string>();
			Project project = ProjectManager.Current;
			if (project != null && this.TargetType == LinkType.Title && project.VideoTracks != null)
				foreach (VideoTrack track in project.VideoTracks)
					names.Add(string.IsNullOrEmpty(track.Title) ? track.Name : track.Title);
			if (project != null && this.TargetType == LinkType.Menu && project.DiskMenus != null)
				foreach (DiskMenu menu in project.DiskMenus)
					names.Add(menu.Name);
			return names;
		}

		public LinkType TargetType
		{
			get { return this.targetType; }
			set
			{
				this.targetType = value;
			}
		}
	}
	#endregion
	#region LinkChapterConverter
	public class LinkChapterConverter : StringConverter
	{
		private LinkType targetType;

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return base.GetPropertiesSupported(context);
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			return base.GetProperties(context, value, attributes);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		/// <summary>
		/// The chapter choices are the indexes 0 to n−1 of the chapter list GetNames builds for the
		/// link's title.
		/// </summary>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			List<int> values = new List<int>();
			for (int i = 0; i < this.GetNames(context).Count; i++)
				values.Add(i);
			return new StandardValuesCollection(values);
		}
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Parses the same "index: name" form as the target converter, taking the number before the
		/// colon.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			// "3: name" -> 3
			if (value is string)
				return Convert.ToInt32(((string)value).Split(':')[0].Trim(), TORBENIX.Basics.InOut.NFI);
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is int)
			{
				List<string> names = this.GetNames(context);
				int index = (int)value;
				return index >= 0 && index < names.Count ? index + ": " + names[index] : index.ToString(TORBENIX.Basics.InOut.NFI);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		private Link GetParent(ITypeDescriptorContext context)
		{
			return GetLink(context);
		}

		/// <summary>
		/// The link of the object the property grid shows (a Link or a button element).
		/// </summary>
		internal static Link GetLink(ITypeDescriptorContext context)
		{
			// With several objects selected, the grid passes an array, and the first object's link
			// is used.
			object instance = context == null ? null : context.Instance;
			if (instance is object[] && ((object[])instance).Length > 0)
				instance = ((object[])instance)[0];
			if (instance is ButtonElement)
				return ((ButtonElement)instance).Link;
			return instance as Link;
		}

		/// <summary>
		/// The chapters (their start, h:mm:ss) of the title the link targets; none unless it targets a title.
		/// </summary>
		private List<string> GetNames(ITypeDescriptorContext context)
		{
			Link link = GetParent(context);
			if (link != null)
				this.TargetType = link.Type;
			List<string> names = new List<string>();
			Project project = ProjectManager.Current;
			// Chapters are listed only when the link points at a title whose index lies inside the
			// project's video tracks; at most 99 are listed, and each start is rounded to whole
			// seconds, so 299.6 s shows as "00:05:00".
			if (link != null && this.TargetType == LinkType.Title && project != null && project.VideoTracks != null
				&& link.Target >= 0 && link.Target < project.VideoTracks.Count)
				foreach (double start in CreateChapterListForTitle(project.VideoTracks[link.Target], 99))
					names.Add(TimeSpan.FromSeconds(Math.Round(start)).ToString());
			return names;
		}

		public LinkType TargetType
		{
			get { return this.targetType; }
			set
			{
				this.targetType = value;
			}
		}

        /// <summary>
        /// Returns chapter starts in seconds, at most maxChapters of them.
        /// </summary>
        public static List<double> CreateChapterListForTitle(VideoTrack track, int maxChapters)
		{
			List<double> result = new List<double>();
			// Explicit chapters win: each with a start time is converted from milliseconds to
			// seconds, and chapters without one are skipped.
			if (track.ChapterList != null)
				foreach (Chapter chapter in track.ChapterList)
					if (result.Count < maxChapters && chapter.StartTime != null)
						result.Add(chapter.StartTime.ToMilliseconds() / 1000.0);
			// The number of minutes is taken from the digits after the first three characters of
			// the mode's name, so a name ending in "5" gives a step of 300 s; the mode None gives
			// a step of 0.
			if (result.Count == 0)
			{
				// no chapters set: one at the start, then one every n minutes of the automatic chapter mode
				double step = track.AutoChapterMode == VideoTrack.AutoChapterType.None ? 0
					: 60.0 * Convert.ToInt32(track.AutoChapterMode.ToString().Substring(3), TORBENIX.Basics.InOut.NFI);
				// The first chapter at 0 is always added; more follow only with a positive step
				// while the start is below the duration. With a step of 300 and a duration of
				// 1,000,000 ms, the starts are 0, 300, 600 and 900; a zero step stops after the
				// first, which avoids an endless loop.
				for (double start = 0; result.Count < maxChapters && (result.Count == 0 || (step > 0 && start < track.Duration / 1000.0)); start += step)
					result.Add(start);
			}
			return result;
		}
	}
	#endregion

}
