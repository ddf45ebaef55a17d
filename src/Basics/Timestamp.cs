/*
 * Wraps a tick count of the 90 kHz clock with conversions to milliseconds, ordering, value
 * equality and arithmetic. It serializes as the text of its XML element. Null orders before any
 * timestamp and equals only null.
 */
using System;
using System.Xml.Serialization;

namespace TORBENIX.Basics
{
    /// <summary>
    /// A time stamp of an MPEG stream, counted in ticks of the 90 kHz system clock (PTS).
    /// </summary>
    public class Timestamp : IComparable, IComparable<Timestamp>
    {
        /// <summary>
        /// 90,000 ticks per second divided by 1000.
        /// </summary>
        public const long TicksPerMillisecond = 90;
        // PTS values are 33 bit counters
        public const long PtsMask = 0x1FFFFFFFFL;

        private long ticks;

        public Timestamp()
        {
        }

        public Timestamp(long ticks)
        {
            this.ticks = ticks;
        }

        [XmlText]
        public long Ticks
        {
            get { return this.ticks; }
            set { this.ticks = value; }
        }

        /// <summary>
        /// Converts a raw 33 bit PTS value as read from the stream.
        /// </summary>
        public static Timestamp FromPts(long pts)
        {
            // Keeps the low 33 bits, so 0x200000005 becomes 5.
            return new Timestamp(pts & PtsMask);
        }

        public long ConvertToMilliseconds()
        {
            // Integer division truncates: 179 ticks give 1, where ToMilliseconds gives about 1.99.
            return this.ticks / TicksPerMillisecond;
        }

        public double ToMilliseconds()
        {
            return (double)this.ticks / TicksPerMillisecond;
        }

        public int CompareTo(Timestamp other)
        {
            // Null orders before every timestamp.
            if ((object)other == null)
                return 1;
            return this.ticks.CompareTo(other.ticks);
        }

        int IComparable.CompareTo(object obj)
        {
            // Any object that is not a Timestamp becomes null here and compares as greater.
            return this.CompareTo(obj as Timestamp);
        }

        public override bool Equals(object obj)
        {
            Timestamp other = obj as Timestamp;
            return (object)other != null && other.ticks == this.ticks;
        }

        public override int GetHashCode()
        {
            return this.ticks.GetHashCode();
        }

        public override string ToString()
        {
            // Whole milliseconds, e.g. 5,490,000 ticks give 61,000 ms and "00:01:01.000". The
            // format has no days field, so spans of a day or more lose their days.
            return TimeSpan.FromMilliseconds(this.ConvertToMilliseconds()).ToString(@"hh\:mm\:ss\.fff");
        }

        public static bool operator ==(Timestamp t1, Timestamp t2)
        {
            // Null-safe: two nulls are equal, and null never equals a timestamp.
            if ((object)t1 == null)
                return (object)t2 == null;
            return t1.Equals(t2);
        }

        public static bool operator !=(Timestamp t1, Timestamp t2)
        {
            return !(t1 == t2);
        }

        public static bool operator <(Timestamp t1, Timestamp t2)
        {
            // The comparison is called on t1, so t1 must not be null. t2 may be null.
            return t1.CompareTo(t2) < 0;
        }

        public static bool operator <=(Timestamp t1, Timestamp t2)
        {
            return t1.CompareTo(t2) <= 0;
        }

        public static bool operator >(Timestamp t1, Timestamp t2)
        {
            return t1.CompareTo(t2) > 0;
        }

        public static bool operator >=(Timestamp t1, Timestamp t2)
        {
            return t1.CompareTo(t2) >= 0;
        }

        public static Timestamp operator +(Timestamp t1, Timestamp t2)
        {
            // The result is not masked to 33 bits, so sums can pass the PTS range and differences
            // can go negative.
            return new Timestamp(t1.ticks + t2.ticks);
        }

        public static Timestamp operator -(Timestamp t1, Timestamp t2)
        {
            return new Timestamp(t1.ticks - t2.ticks);
        }

        public static Timestamp operator +(Timestamp t, long ticks)
        {
            return new Timestamp(t.ticks + ticks);
        }

        public static Timestamp operator -(Timestamp t, long ticks)
        {
            return new Timestamp(t.ticks - ticks);
        }
    }
}
