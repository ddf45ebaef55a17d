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
		/// <summary>
		/// Returns the first area whose start is inclusive and whose end is exclusive. A timestamp
		/// equal to one area's EndTime falls to the next area. Returns null if no area matches.
		/// </summary>
		public VideoFormatArea GetVideoFormatArea(Timestamp timestamp)
		{
			foreach (VideoFormatArea area in this)
			{
				if (timestamp < area.StartTime)
					continue;
				if (timestamp >= area.EndTime)
					continue;

				return area;
			}

			return null;
		}

		/// <summary>
		/// The format of the whole track: the format that lasts longest, over the time of all areas.
		/// </summary>
		public VideoFormatArea TotalVideoFormatArea
		{
			get
			{
				// An empty list has no format.
				if (this.Count == 0)
					return null;

				VideoFormatArea longest = this[0];
				foreach (VideoFormatArea area in this)
				{
					if (area.Duration > longest.Duration)
						longest = area;
				}

				// Uses the longest area's format but spans from the first area's start to the last
				// area's end. This expects the list to be in time order. On equal durations, the
				// earlier area wins.
				VideoFormatArea total = (VideoFormatArea)longest.Clone();
				total.Start = this[0].Start;
				total.End = this[this.Count - 1].End;
				total.StartTime = this[0].StartTime;
				total.EndTime = this[this.Count - 1].EndTime;
				return total;
			}
		}
	}
}
