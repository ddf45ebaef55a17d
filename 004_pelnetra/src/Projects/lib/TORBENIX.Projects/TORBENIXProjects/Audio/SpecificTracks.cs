using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

using TORBENIX.Basics;

namespace TORBENIX.Projects
{
	#region MpegAudioTrack
	public class MpegAudioTrack : AudioTrack
	{
		#region Fields
		private Mp2Format format;
		private int layer;
		private int mpegId;
		#endregion

		#region Constructors
		public MpegAudioTrack()
		{ }
		#endregion

		#region Properties
		public enum Mp2Format
		{
			[XmlEnum("Mono")]
			Mono,
			[XmlEnum("SingleChannel")]
			SingleChannel,
			[XmlEnum("JointStereo")]
			JointStereo,
			[XmlEnum("DualChannel")]
			DualChannel,
			[XmlEnum("Stereo")]
			Stereo
		}

		[XmlElement]
		public Mp2Format Format
		{
			get { return this.format; }
			set
			{
				this.format = value;
			}
		}

		[XmlElement]
		public int Layer
		{
			get { return this.layer; }
			set
			{
				this.layer = value;
			}
		}

		[XmlElement]
		public int MpegID
		{
			get { return this.mpegId; }
			set
			{
				this.mpegId = value;
			}
		}
		#endregion
		#region Clone
		public override object Clone()
		{
			return null;
		}
		#endregion
		#region CompareTo
		public override int CompareTo(object obj)
		{
			return 0;
		}
		#endregion
		#region ToString
		private static readonly string[] formatNames;

		public override string ToString()
		{
			return null;
		}
		#endregion
	}
	#endregion
}
