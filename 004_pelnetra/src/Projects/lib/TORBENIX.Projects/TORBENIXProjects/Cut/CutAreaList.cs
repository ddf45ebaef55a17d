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
		public CutArea()
		{}

		public CutArea(Timestamp startTime, Timestamp endTime)
		{}

		public override object Clone()
		{
			return null;
		}
	}

	#region OtherStreamDictionary
	public class TrackDictionary : Dictionary<long, Track>
	{
		public TrackDictionary()
		{}
	}
	#endregion

	#region OtherStreamList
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
            return null;
		}
		#endregion
	}
	public class OtherTrackList : List<OtherTrack>, ICloneable
	{
		public bool Contains(long pid)
		{
            return false;
		}

		public OtherTrack Get(long pid)
		{
			return null;
		}
		#region ICloneable Members

		public object Clone()
		{
			return null;
		}

		#endregion
	}
	#endregion
}
