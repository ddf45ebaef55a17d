/*
 * Describes a span of a stream by two positions and two timestamps, orders spans by start position
 * and copies them. ErrorArea adds the PIDs involved and a status.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TORBENIX.Basics;

namespace TORBENIX.Projects
{
    public class BaseArea : ICloneable, IComparable
    {
        [XmlElement]
        public long Start { get; set; }
        [XmlElement]
        public long End { get; set; }
        [XmlElement]
        public Timestamp StartTime { get; set; }
        [XmlElement]
        public Timestamp EndTime { get; set; }

        [XmlIgnore]
        public Timestamp Duration 
        { 
            get 
            { 
                return this.EndTime - this.StartTime; 
            } 
        }

        /// <summary>
        /// Counts both ends: Start 100 and End 199 give a Length of 100.
        /// </summary>
        [XmlIgnore]
        public long Length
        {
            get
            {
                return this.End - this.Start + 1;
            }
        }

        public override string ToString()
        {
            return this.ToString("CS");
        }

        /// <summary>
        /// The base version ignores format and always prints start, end and duration.
        /// </summary>
        public virtual string ToString(string format)
        {
            return this.StartTime.ToString() + " - " + this.EndTime.ToString() + " (Dur: " + this.Duration.ToString() + ")";
        }

        /// <summary>
        /// Positions and times are checked separately, so an area can have its times swapped while
        /// its positions stay as they are, or the other way round.
        /// </summary>
        public void Normalize()
        {
            Timestamp t;

            if (this.StartTime > this.EndTime)
            {
                t = this.StartTime;
                this.StartTime = this.EndTime;
                this.EndTime = t;
            }
            if (this.Start > this.End)
            {
                long pos = this.Start;
                this.Start = this.End;
                this.End = pos;
            }
        }

        /// <summary>
        /// Builds a plain BaseArea, so a subclass that does not override Clone gets a BaseArea
        /// back.
        /// </summary>
        public virtual object Clone()
        {
            BaseArea area = new BaseArea();
            area.Start = this.Start;
            area.End = this.End;
            area.StartTime = this.StartTime;
            area.EndTime = this.EndTime;
            return area;
        }


        /// <summary>
        /// Compares only Start. A non-BaseArea argument throws InvalidCastException, and null
        /// throws NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            BaseArea tobj = (BaseArea)obj;
            return this.Start.CompareTo(tobj.Start);
        }
    }

    /// <summary>
    /// Stores area with information about errors of streams
    /// </summary>
    public class ErrorArea : BaseArea
    {
        // Fields
        private List<long> pidField = new List<long>();
        /// <summary>
        /// New areas start with status None and an empty PID list.
        /// </summary>
        private Status errorStatus = Status.None;

        // Enums
        public enum Status
        {
            None ,
            Converted ,
            Ignored
        }

        [XmlArray]
        public List<long> PidList
        {
            get { return this.pidField; }
            // Stores the given list itself, so the caller and the area share it.
            set { this.pidField = value; }
        }

        public Status ErrorStatus
        {
            get { return this.errorStatus; }
            set { this.errorStatus = value; }
        }

        #region ICloneable Members

        public override object Clone()
        {
            ErrorArea area = new ErrorArea();

            area.Start = this.Start;
            area.End = this.End;
            area.StartTime = this.StartTime;
            area.EndTime = this.EndTime;
            // Copies the PID values into a new list, so the clone's list is independent of this
            // one's.
            area.PidList = new List<long>(this.PidList);
            area.ErrorStatus = this.ErrorStatus;

            return area;
        }
        #endregion
    }
}
