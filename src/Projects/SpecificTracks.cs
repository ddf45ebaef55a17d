/*
 * Extends an audio track with the MPEG channel format, the layer and the MPEG id, all stored as
 * XML elements. Clone copies the base audio properties and these three into a new track, cloning
 * the format list instead of sharing it. Among MPEG tracks, sorting uses the sampling rate only,
 * and ToString shows the layer and a readable format name.
 */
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
			/// <summary>
			/// The XML names equal the member names.
			/// </summary>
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
			MpegAudioTrack track = new MpegAudioTrack();

			track.StreamId = this.StreamId;
			track.PID = this.PID;
			track.TrackType = this.TrackType;
			track.Bitrate = this.Bitrate;
			track.LanguageCode = this.LanguageCode;
			track.Mode = this.Mode;
			track.Samplingrate = this.Samplingrate;
			// The format list is cloned so the copy does not share it; FormatList must not be null
			// here.
			track.FormatList = (AudioFormatList)this.FormatList.Clone();
			track.Active = this.Active;
			track.Format = this.Format;
			track.Layer = this.Layer;
			track.MpegID = this.MpegID;

			return track;
		}
		#endregion
		#region CompareTo
		public override int CompareTo(object obj)
		{
			if (obj is MpegAudioTrack)
			{
				MpegAudioTrack tobj = (MpegAudioTrack)obj;
				// Two MPEG tracks compare by sampling rate alone; any other object falls back to
				// the base comparison.
				return this.Samplingrate.CompareTo(tobj.Samplingrate);
			}
			else
				return base.CompareTo(obj);
		}
		#endregion
		#region ToString
		/// <summary>
		/// Indexed by the enum's numeric value, so the order must match the Mp2Format members;
		/// JointStereo, value 2, gives "Joint Stereo".
		/// </summary>
		private static readonly string[] formatNames = { "Mono", "Single Channel", "Joint Stereo", "Dual Channel", "Stereo" };

		public override string ToString()
		{
			// For layer 2 with JointStereo this gives "Layer 2 Joint Stereo"; a format value
			// outside the five members throws when indexing the array.
			return "Layer " + this.Layer + " " + formatNames[(int)this.Format];
		}
		#endregion
	}
	#endregion
}
