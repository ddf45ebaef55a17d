/*
 * Describes stream tracks for the project's XML data. Track holds type, PID and stream id and
 * orders tracks by PID. AudioTrack adds audio parameters and a list of format areas, from which
 * GetFinalAudioFormat derives one format with a time range. Ac3AudioTrack adds the AC-3
 * low-frequency and E-AC-3 flags and orders AC-3 tracks by sampling rate. Each Clone builds a new
 * instance of its own type and copies every property rather than calling the base Clone.
 */
using System;
using TORBENIX.Basics;
using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    public class Track : ICloneable, IComparable
    {
        // Properties
        [XmlElement]
        public TrackType TrackType { get; set; }
        [XmlElement]
        public int PID { get; set; }
        [XmlElement]
        public byte StreamId { get; set; }

        #region ICloneable Members

        public virtual object Clone()
        {
            Track track = new Track();
            
            track.StreamId = this.StreamId;
            track.PID = this.PID;
            track.TrackType = this.TrackType;
            
            return track;
        }

        #endregion

        #region IComparable Members

        public virtual int CompareTo(object obj)
        {
            // A non-Track argument throws InvalidCastException.
            Track tobj = (Track)obj;
            return this.PID.CompareTo(tobj.PID);
        }

        #endregion
    }

    public class AudioTrack : Track
    {
        // Fields
        private bool active;
        private int bitrate;
        private int samplingrate;
        private int mode;
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        private string lang = "";

        [XmlElement]
        public int Bitrate
        {
            get { return this.bitrate; }
            set { this.bitrate = value; }
        }

        [XmlElement]
        public int Samplingrate
        {
            get { return this.samplingrate; }
            set { this.samplingrate = value; }
        }

        [XmlElement]
        public int Mode
        {
            get { return this.mode; }
            set { this.mode = value; }
        }

        [XmlElement]
        public bool Active
        {
            get { return this.active; }
            set { this.active = value; }
        }

        [XmlElement]
        public string LanguageCode
        {
            get { return this.lang; }
            set { this.lang = value; }
        }

        /// <summary>
        /// Null until assigned. Clone and GetFinalAudioFormat both dereference it, so it must be
        /// set before either is called.
        /// </summary>
        [XmlArray("FormatList")]
        public AudioFormatList FormatList { get; set; }

        #region ICloneable Members

        public override object Clone()
        {
            AudioTrack track = new AudioTrack();

            track.StreamId = this.StreamId;
            track.PID = this.PID;
            track.TrackType = this.TrackType;
            track.Bitrate = this.Bitrate;
            track.Mode = this.Mode;
            track.Samplingrate = this.Samplingrate;
            track.LanguageCode = this.LanguageCode;
            // The format list is copied through its own Clone rather than shared.
            track.FormatList = (AudioFormatList)this.FormatList.Clone();
            track.Active = this.Active;

            return track;
        }

        #endregion

        /// <summary>
        /// Builds one format area covering the video track's Start and End when a video track is
        /// given. Otherwise it covers the span from the first format's start to the last format's
        /// end, or a zero span when there are no formats. With no formats, the mode values keep the
        /// AudioFormatArea defaults.
        /// </summary>
        public AudioFormatArea GetFinalAudioFormat(VideoTrack videoTrack)
        {
            AudioFormatArea audio = new AudioFormatArea();
            
            if (this.FormatList.Count > 0)
            {
                audio.Mode = this.FormatList[0].Mode;
                audio.Ac3LfMode = this.FormatList[0].Ac3LfMode;
            }
            audio.StartTime = audio.EndTime = new Timestamp(0);
            
            if (videoTrack != null)
            {
                // Timestamp.FromPts reads the video track's Start and End as PTS values.
                audio.StartTime = Timestamp.FromPts(videoTrack.Start);
                audio.EndTime = Timestamp.FromPts(videoTrack.End);
            }
            else if (this.FormatList.Count > 0)
            {
                audio.StartTime = this.FormatList[0].StartTime;
                audio.EndTime = this.FormatList[this.FormatList.Count - 1].EndTime;
            }

            foreach (AudioFormatArea item in this.FormatList)
            {
                // Takes an item only when both of its values are at least the current ones, so the
                // result depends on order. Written as (mode, lf) pairs and starting from (2, 0),
                // the sequence (2, 0), (7, 0), (5, 1) gives (7, 0), because (5, 1) has the lower
                // mode.
                if (audio.Mode <= item.Mode && audio.Ac3LfMode <= item.Ac3LfMode)
                {
                    audio.Mode = item.Mode;
                    audio.Ac3LfMode = item.Ac3LfMode;
                }
            }

            return audio;
        }
    }

    public class Ac3AudioTrack : AudioTrack
    {
        // Enums
        public enum LfMode 
        { 
            /// <summary>
            /// XML uses SubOn and SubOff, while ToString gives On and Off.
            /// </summary>
            [XmlEnum("SubOn")]
            On = 1,
            [XmlEnum("SubOff")]
            Off = 0
        };

        public enum Ac3Mode
        {
            [XmlEnum("DD11")]
            DD11 = 0,
            [XmlEnum("DD10")]
            DD10 = 1,
            [XmlEnum("DD20")]
            DD20 = 2,
            [XmlEnum("DD30")]
            DD30 = 3,
            [XmlEnum("DD21")]
            DD21 = 4,
            [XmlEnum("DD31")]
            DD31 = 5,
            [XmlEnum("DD22")]
            DD22 = 6,
            [XmlEnum("DD32")]
            DD32 = 7
        };
        
        // Fields
        private LfMode lfMode; 
        private bool eac3;

        [XmlElement]
        public Ac3Mode Ac3ChannelMode
        {
            // Reads the base Mode integer as an Ac3Mode: Mode 7 becomes DD32.
            get
            {
                return (Ac3Mode)base.Mode;
            }
        }

        [XmlElement]
        public LfMode Ac3LfMode
        {
            get { return this.lfMode; }
            set { this.lfMode = value; }
        }
        
        [XmlElement]
        public bool EAC3
        {
            get { return this.eac3; }
            set { this.eac3 = value; }
        }

        #region ICloneable Members

        public override object Clone()
        {
            // Builds an Ac3AudioTrack directly, so the copy keeps its type and the AC-3 fields.
            Ac3AudioTrack track = new Ac3AudioTrack();

            track.StreamId = this.StreamId;
            track.PID = this.PID;
            track.Bitrate = this.Bitrate;
            track.LanguageCode = this.LanguageCode;
            track.Ac3LfMode = this.Ac3LfMode;
            track.Mode = this.Mode;
            track.Samplingrate = this.Samplingrate;
            track.FormatList = (AudioFormatList)this.FormatList.Clone();
            track.Active = this.Active;
            track.EAC3 = this.EAC3;
            track.TrackType = this.TrackType;

            return track;
        }

        #endregion


        #region IComparable Members

        public override int CompareTo(object obj)
        {
            // Two AC-3 tracks are ordered by sampling rate; any other argument falls back to the
            // PID comparison.
            if (obj is Ac3AudioTrack)
            {
                Ac3AudioTrack tobj = (Ac3AudioTrack)obj;
                return this.Samplingrate.CompareTo(tobj.Samplingrate);
            }
            else
                return base.CompareTo(obj);
        }

        #endregion

        public override string ToString()
        {
            // Prints the enum member names, for example On DD20 for Ac3LfMode On and Mode 2.
            return this.Ac3LfMode.ToString() + " " + this.Ac3ChannelMode.ToString();
        }
    }
}
