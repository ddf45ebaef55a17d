/*
 * Defines a cut area that also records how many bytes of the source it removes, a dictionary of
 * tracks keyed by a long, and a track type with active and has-PTS flags plus a list of such
 * tracks. The list finds tracks by PID and copies itself deeply through each track's Clone. Every
 * Clone here builds a new instance and copies fields one by one, so a field added to one of these
 * classes must also be added to its Clone, or copies silently lose it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

using TORBENIX.Basics;

namespace TORBENIX.Projects
{
	public class CutArea : BaseArea
	{
		// bytes of the source that this cut removes (see CutList.CalcReal)
		[XmlElement]
		public long fileSizeBytes;

		public CutArea()
		{}

		public CutArea(Timestamp startTime, Timestamp endTime)
		{
			this.StartTime = startTime;
			this.EndTime = endTime;
		}

		public override object Clone()
		{
			// The timestamps go through the constructor; Start, End and fileSizeBytes are then
			// copied by hand, so the clone carries the same range and byte count as the original.
			CutArea area = new CutArea(this.StartTime, this.EndTime);
			area.Start = this.Start;
			area.End = this.End;
			area.fileSizeBytes = this.fileSizeBytes;
			return area;
		}
	}

	#region TrackDictionary
	public class TrackDictionary : Dictionary<long, Track>
	{
		public TrackDictionary()
		{}
	}
	#endregion

	#region OtherTrackList
	public class OtherTrack : Track
	{
		#region Fields
		private bool active;
		private bool hasPts;
		#endregion

		#region Constructors
		public OtherTrack()
		{ }
		#endregion

		#region Properties
		[XmlElement]
		public bool Active
		{
			get { return this.active; }
			set
			{
				this.active = value;
			}
		}

		[XmlElement]
		public bool HasPts
		{
			get { return hasPts; }
			set
			{
				hasPts = value;
			}
		}
		#endregion
		#region Clone
		public override object Clone()
		{
			// Only the properties set below are copied; any other state keeps whatever a new
			// OtherTrack starts with.
			OtherTrack track = new OtherTrack();
			track.StreamId = this.StreamId;
			track.PID = this.PID;
			track.TrackType = this.TrackType;
			track.Active = this.Active;
			track.HasPts = this.HasPts;
			return track;
		}
		#endregion
	}
	public class OtherTrackList : List<OtherTrack>, ICloneable
	{
		public bool Contains(long pid)
		{
			return this.Get(pid) != null;
		}

		public OtherTrack Get(long pid)
		{
			// Find returns the first track whose PID matches, or null when none does, and Contains
			// relies on that null; with duplicate PIDs only the first track can be reached.
			return this.Find(delegate(OtherTrack track) { return track.PID == pid; });
		}
		#region ICloneable Members

		public object Clone()
		{
			OtherTrackList clone = new OtherTrackList();
			foreach (OtherTrack item in this)
			{
				// Each track is cloned, so the copied list shares no track objects with this one
				// and edits to either stay separate.
				clone.Add((OtherTrack)item.Clone());
			}
			return clone;
		}

		#endregion
	}
	#endregion
}
