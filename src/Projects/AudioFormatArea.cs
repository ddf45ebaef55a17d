/*
 * Describes the audio format of a span of a track, either MPEG audio or AC3/E-AC3, with the span's
 * start and end positions and times inherited from BaseArea. The constructor that is called picks
 * the kind. XmlSerializer reads and writes the format through the public properties. ToString
 * checks the kind to build a one-line label, and Clone copies the fields together with the
 * inherited span.
 */
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace TORBENIX.Projects
{
	#region public class AudioFormatArea
	/// <summary>
	/// This class describes an audio-format for an area in a track.
	/// </summary>
	public class AudioFormatArea: BaseArea
	{
		bool eac3;
		TrackType audioType;
		/// <summary>
		/// For AC3 areas this holds the channel mode cast to int, so Mode and Ac3ChannelMode agree;
		/// for MPEG it is the number passed in.
		/// </summary>
		int mode;
		int bitrate;
		int samplingrate;
		Ac3AudioTrack.Ac3Mode ac3ChannelMode;
		Ac3AudioTrack.LfMode ac3LfMode;
		
		/// <summary>
		/// Indexed by the integer value of an Ac3Mode, so that value must lie in 0 to 7 or ToString
		/// throws.
		/// </summary>
		static readonly string[] ac3ChannelModesText = { "1+1", "1/0", "2/0", "3/0", "2/1", "3/1", "2/2", "3/2" };
    	
    	
		#region public AudioFormatArea()
		/// <summary>
		/// XmlSerializer needs this parameterless constructor to create an instance before it sets
		/// the properties.
		/// </summary>
		public AudioFormatArea()
		{
		}
		#endregion
		
		#region public AudioFormatArea(int mode, int bitrate, int samplingrate)
		public AudioFormatArea(int mode, int bitrate, int samplingrate)
		{
			this.audioType = TrackType.MpegAudio;
			this.mode = mode;
			this.bitrate = bitrate;
			this.samplingrate = samplingrate;
		}
		#endregion
		
		#region public AudioFormatArea(Ac3AudioTrack.Ac3Mode channelMode, Ac3AudioTrack.LfMode lfMode, int bitrate, int samplingrate, bool eac3)
		public AudioFormatArea(Ac3AudioTrack.Ac3Mode channelMode, Ac3AudioTrack.LfMode lfMode, int bitrate, int samplingrate, bool eac3)
		{
			this.audioType = TrackType.Ac3Audio;
			this.mode = (int)channelMode;
			this.ac3ChannelMode = channelMode;
			this.ac3LfMode = lfMode;
			this.bitrate = bitrate;
			this.samplingrate = samplingrate;
			this.eac3 = eac3;
		}
		#endregion
		
		#region public TrackType AudioType
		[XmlElement]
		public TrackType AudioType
		{
			get
			{
				return this.audioType;
			}
			set
			{
				this.audioType = value;
			}
		}
		#endregion
		
		#region public int Mode
		[XmlElement]
		public int Mode
		{
			get
			{
				return this.mode;
			}
			set
			{
				this.mode = value;
			}
		}
		#endregion
		
		#region public int Bitrate
		[XmlElement]
		public int Bitrate
		{
			get
			{
				return this.bitrate;
			}
			set
			{
				this.bitrate = value;
			}
		}
		#endregion
		
		#region public int Samplingrate
		[XmlElement]
		public int Samplingrate
		{
			get
			{
				return this.samplingrate;
			}
			set
			{
				this.samplingrate = value;
			}
		}
		#endregion

		#region public Ac3ChannelMode
		[XmlElement]
		public Ac3AudioTrack.Ac3Mode Ac3ChannelMode
		{
			get
			{
				return this.ac3ChannelMode;
			}
			set
			{
				this.ac3ChannelMode = value;
			}
		}
		#endregion
		
		#region public Ac3LfMode
		[XmlElement]
		public Ac3AudioTrack.LfMode Ac3LfMode
		{
			get
			{
				return this.ac3LfMode;
			}
			set
			{
				this.ac3LfMode = value;
			}
		}
		#endregion
	
		#region public override object Clone()
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		public override object Clone()
		{
			// The AC3 constructor forces audioType to Ac3Audio and mode to the channel mode, so
			// the next two lines restore this object's values; without them an MPEG area would
			// clone as AC3.
			AudioFormatArea area = new AudioFormatArea(this.ac3ChannelMode, this.ac3LfMode, this.bitrate, this.samplingrate, this.eac3);
			area.audioType = this.audioType;
			area.mode = this.mode;
			area.Start = this.Start;
			area.End = this.End;
			area.StartTime = this.StartTime;
			area.EndTime = this.EndTime;
			return area;
		}
		#endregion
		
		#region public override string ToString()
		public override string ToString()
		{
			// For example, E-AC3 with channel mode 7, LfMode On, bitrate 640 and sampling rate
			// 48000 gives "E-AC3 3/2.1 640 / 48000".
			if (this.audioType == TrackType.Ac3Audio)
				return (this.eac3 ? "E-AC3 " : "AC3 ") + ac3ChannelModesText[(int)this.ac3ChannelMode]
					+ (this.ac3LfMode == Ac3AudioTrack.LfMode.On ? ".1 " : " ") + this.bitrate + " / " + this.samplingrate;
			// Every kind other than AC3 is labelled MPEG, so mode 1, bitrate 192 and sampling rate
			// 48000 give "MPEG 1 192 / 48000".
			return "MPEG " + this.mode + " " + this.bitrate + " / " + this.samplingrate;
		}
		#endregion
	}
	#endregion
}
