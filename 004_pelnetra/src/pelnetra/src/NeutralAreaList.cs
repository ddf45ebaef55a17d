using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Windows.Forms;
using TORBENIX.Basics;

namespace TORBENIX.Projects
{
	#region public class NeutralAreaList
	/// <summary>
	/// Describes areas in a track the can be removed/skipped.
	/// </summary>
	public class NeutralAreaList : BaseAreaList<BaseArea, NeutralAreaList>
	{
		#region public static NeutralAreaList GetReversedCutList(VideoTrack track)
		/// <summary>
		/// Returns a neutral area list, which describes all the valid
		/// areas of a track.
		/// </summary>
		public static NeutralAreaList GetReversedCutList(VideoTrack track)
		{
			return null;
		}
		#endregion
	}
	#endregion

}
