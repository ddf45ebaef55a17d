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
		int mode;
		int bitrate;
		int samplingrate;
		Ac3AudioTrack.Ac3Mode ac3ChannelMode;
		Ac3AudioTrack.LfMode ac3LfMode;
		
		static readonly string[] ac3ChannelModesText;
    	
    	
		#region public AudioFormatArea()
		public AudioFormatArea()
		{
		}
		#endregion
		
		#region public AudioFormatArea(int mode, int bitrate, int samplingrate)
		public AudioFormatArea(int mode, int bitrate, int samplingrate)
		{
		}
		#endregion
		
		#region public AudioFormatArea(Ac3AudioTrack.Ac3Mode channelMode, Ac3AudioTrack.LfMode lfMode, int bitrate, int samplingrate, bool eac3)
		public AudioFormatArea(Ac3AudioTrack.Ac3Mode channelMode, Ac3AudioTrack.LfMode lfMode, int bitrate, int samplingrate, bool eac3)
		{
		}
		#endregion
		
		#region public TrackType AudioType
		[XmlElement]
		public TrackType AudioType
		{
			get
			{
				return TrackType.Unknown;
			}
			set
			{
			}
		}
		#endregion
		
		#region public int Mode
		[XmlElement]
		public int Mode
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}
		#endregion
		
		#region public int Bitrate
		[XmlElement]
		public int Bitrate
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}
		#endregion
		
		#region public int Samplingrate
		[XmlElement]
		public int Samplingrate
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}
		#endregion

		#region public Ac3ChannelMode
		[XmlElement]
		public Ac3AudioTrack.Ac3Mode Ac3ChannelMode
		{
			get
			{
				return Ac3AudioTrack.Ac3Mode.DD11;
			}
			set
			{
			}
		}
		#endregion
		
		#region public Ac3LfMode
		[XmlElement]
		public Ac3AudioTrack.LfMode Ac3LfMode
		{
			get
			{
				return Ac3AudioTrack.LfMode.Off;
			}
			set
			{
			}
		}
		#endregion
	
		#region public override object Clone()
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		public override object Clone()
		{
			return null;
		}
		#endregion
		
		#region public override string ToString()
		public override string ToString()
		{
			return null;
		}
		#endregion
	}
	#endregion
}
