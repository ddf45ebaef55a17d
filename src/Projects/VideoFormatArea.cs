/*
 * Records the video format of a span of a track: its aspect ratio, frame rate, resolution and PID.
 * It builds on CutArea for the span's positions, times and file size. Each format value is written
 * as an XML element through its property. Clone copies the format together with the inherited
 * span, and ToString turns the enum names into a short label.
 */
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using TORBENIX.Basics;

namespace TORBENIX.Projects
{
    #region VideoFormatArea
    public class VideoFormatArea: CutArea
    {
    	#region public VideoFormatArea()
    	public VideoFormatArea()
    	{
    	}
    	#endregion
    	
    	#region public VideoFormatArea(AspectRatio ar, FramesPerSecond fps, Resolution res)
    	public VideoFormatArea(AspectRatio ar, FramesPerSecond fps, Resolution res)
    	{
    		this.AR = ar;
    		this.FPS = fps;
    		this.Resolution = res;
    	}
    	#endregion
    	
		#region public AR
		[XmlElement]
		public TORBENIX.Basics.AspectRatio AR
		{
			get
			{
				return this.ar;
			}
			set
			{
				this.ar = value;
			}
		}
		#endregion
		
		#region public FPS
		[XmlElement]
		public TORBENIX.Basics.FramesPerSecond FPS
		{
			get
			{
				return this.fps;
			}
			set
			{
				this.fps = value;
			}
		}
		#endregion
		
		#region public Resolution
		[XmlElement]
		public TORBENIX.Basics.Resolution Resolution
		{
			get
			{
				return this.res;
			}
			set
			{
				this.res = value;
			}
		}
		#endregion
		
		#region public PID
		[XmlElement]
		public int PID
		{
			get
			{
				return this.pid;
			}
			set
			{
				this.pid = value;
			}
		}
		#endregion
		
		#region public override object Clone()
		public override object Clone()
		{
			// The constructor only sets the three format values, so the span, fileSizeBytes and
			// PID are copied one by one afterwards.
			VideoFormatArea area = new VideoFormatArea(this.ar, this.fps, this.res);
			area.Start = this.Start;
			area.End = this.End;
			area.StartTime = this.StartTime;
			area.EndTime = this.EndTime;
			area.fileSizeBytes = this.fileSizeBytes;
			area.PID = this.PID;
			return area;
		}
		#endregion
    	
    	#region public override string ToString()
    	public override string ToString()
    	{
    		// The FramesPerSecond name loses its first four characters and each '_' becomes '.',
    		// so FPS_NA shows as "NA fps"; a name shorter than four characters makes Substring
    		// throw.
    		return this.ResolutionAndAspectAsString() + " " + this.fps.ToString().Substring(4).Replace('_', '.') + " fps";
    	}
    	#endregion

    	#region public string ResolutionAndAspectAsString()
    	public string ResolutionAndAspectAsString()
    	{
    		// The AspectRatio name loses its first three characters and each '_' becomes ':', so a
    		// name such as AR_16_9 would read "16:9".
    		return this.res.ToString() + " " + this.ar.ToString().Substring(3).Replace('_', ':');
    	}
    	#endregion
    	
		#region private variables
    	private AspectRatio ar;
    	private FramesPerSecond fps;
    	private int pid;
    	private Resolution res;
    	#endregion
    }
    #endregion
}
