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
		#endregion

		#region Constructors
		/// <summary>
		/// Create a new Disk-Menu
		/// </summary>
		public DiskMenu()
		{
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
				return null;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public string WorkingFolder
		{
			get { return null; }
		}

		[XmlIgnore]
		[Browsable(false)]
		public string XmlPath
		{
			get { return null; }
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
				if (Read("aspectRatio", value, ref this.aspectRatio))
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
				if (Read("focusColor", value, ref this.focusColor))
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
				if (this.Read("audioFile", value, ref this.audioFile))
				{
					MarkChanged("audioFile");
				}
			}
		}

		[XmlAttribute]
		public string AudioLength
		{
			get { return this.audioLength; }
		}


		public void SetAudioLength(string length)
		{
			if (Read("audioLength", length, ref this.audioLength))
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
				if (Read("jumpBack", value, ref this.jumpBack))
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
			return null;
		}

        /// <summary>
        /// Link all Elements in the current menu
        /// </summary>
		public void LinkAllElements()
		{
		}

		/// <summary>
		/// Save the current project-File to its Xml-File
		/// </summary>
		public void Save()
		{
		}

		/// <summary>
		/// Create a copy of the source Image wich has a 32 Bit Color Depth
		/// </summary>
		/// <param name="source">The Image to copy</param>
		/// <returns>A copy of source which has 32bppArgb format</returns>
		public static Image CopyBitmap32(Image source)
		{
			return null;
		}
		/// <summary>
		/// Create a copy of the source Image wich has a 8 Bit Color Depth
		/// </summary>
		/// <param name="source">The Image to copy</param>
		/// <returns>A copy of source which has the a 8 Bit Indexed format</returns>
		public static Image CopyBitmap(Image source)
		{
			return null;
		}
		#region IXmlSerializable Member

		public XmlSchema GetSchema()
		{
			return null;
		}
		public void ReadXml(XmlReader reader)
		{
		}
		public void WriteXml(XmlWriter writer)
		{

		}
		#endregion
		#endregion
	}
	#endregion
	#region XmlTextWriterFormattedNoDeclaration
	public class XmlTextWriterFormattedNoDeclaration : XmlTextWriter
	{
		public XmlTextWriterFormattedNoDeclaration(TextWriter w)
			: base(w)
		{ }

		public override void WriteStartDocument()
		{ }
	}
	#endregion
}
