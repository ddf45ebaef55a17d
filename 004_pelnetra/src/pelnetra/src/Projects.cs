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
			}
		}
		#endregion
		
		#region public override object Clone()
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
    	
		#region private variables
    	private AspectRatio ar;
    	private FramesPerSecond fps;
    	private int pid;
    	#endregion
    }
    #endregion
}
