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
			// Works on a clone so that sorting does not reorder the track's own cut list.
			NeutralAreaList result = new NeutralAreaList();
			CutList cuts = (CutList)track.CutList.Clone();
			// Sorted by start time, each cut closes the kept area before it and opens the next
			// one.
			cuts.Sort(delegate(CutArea c1, CutArea c2) { return c1.StartTime.CompareTo(c2.StartTime); });

			NeutralArea area = new NeutralArea();
			area.Start = track.FirstSyncByte;
			area.StartTime = track.FirstPts;
			foreach (CutArea cut in cuts)
			{
				area.End = cut.Start;
				area.EndTime = cut.StartTime;
				// A clone is added because area is reused for the next gap.
				result.Add((NeutralArea)area.Clone());
				area.Start = cut.End;
				area.StartTime = cut.EndTime;
			}
			// The last kept area runs to the final byte of the track, which is Size - 1.
			area.End = track.Size - 1;
			area.EndTime = track.LastPts;
			result.Add(area);
			// Cuts that touch the track start, the track end or each other leave zero-length areas
			// between them.
			result.RemoveEmptyAreas();
			return result;
		}
		#endregion
	}
	#endregion

}
