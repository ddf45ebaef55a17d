using System.Xml.Schema;
using System.Xml.Serialization;

using TORBENIX.Basics;

namespace TORBENIX.Projects
{
    /// <summary>
    /// Liste der Video Formatbereiche
    /// </summary>
	public class VideoFormatList : BaseAreaList<VideoFormatArea, VideoFormatList>
	{
		public VideoFormatArea GetVideoFormatArea(Timestamp timestamp)
		{
			return null;
		}
	}
}
