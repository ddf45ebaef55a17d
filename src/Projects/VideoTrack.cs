/*
 * Describes one recording as an XML document: stream identifiers, timing, format and track lists,
 * cut and chapter data, plus paths and scan results that are kept only in memory. Load reads the
 * XML and derives FilePath from the file name. Save writes a .tmp file before replacing the
 * target. Clone copies the track through an XML round trip and then carries over the ignored
 * members by hand. Two comparers order tracks by last PTS, and one of them first puts missing and
 * unscanned tracks ahead. A companion dictionary class keeps timestamp-to-position pairs in a
 * separate binary file.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Collections.Specialized;
using System.Xml.Serialization;
using TORBENIX.Basics;
using TORBENIX.Projects.DiskMenus;

namespace TORBENIX.Projects
{
    [XmlRoot]
    public class VideoTrack : Track, IComparable
    {
        /// <summary>
        /// Serializes into FilePath plus .tmp, and only afterwards deletes FilePath and moves the
        /// temporary file into its place. If serialization throws, the exception leaves the method
        /// before the delete, so the existing file stays as it was.
        /// </summary>
        public void Save()
        {
            Stream stream = null;
            StreamWriter writer = null;
            string path = this.FilePath + ".tmp";

            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(VideoTrack));
                stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read);
                writer = new StreamWriter(stream, Encoding.UTF8);
                ser.Serialize(writer, this);
            }
            finally
            {
                // The writer is closed before the stream so that buffered text is flushed into the
                // file.
                if (writer != null)
                    writer.Close();
                if (stream != null)
                    stream.Close();
            }

            // File.Delete does nothing when FilePath does not exist yet, so a first save works
            // too. File.Move fails when the target exists, which is why the delete has to come
            // first.
            File.Delete(FilePath);
            File.Move(path, FilePath);
        }

        /// <summary>
        /// The stored document carries no path, so after deserializing, FilePath is set from
        /// fileName.
        /// </summary>
        public static VideoTrack Load(string fileName)
        {
            Stream stream = null;
            StreamReader reader = null;

            try
            {
                // deserialize this track
                XmlSerializer ser = new XmlSerializer(typeof(VideoTrack));
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                reader = new StreamReader(stream, Encoding.UTF8);
                VideoTrack t = (VideoTrack)ser.Deserialize(reader);

                t.FilePath = fileName;
                // If the stored Name no longer matches the file name, FilePath is pointed at the
                // Name-based file in the same folder. For example, old.xml with Name A/B becomes
                // A_B.xml. The file on disk is not renamed here; the next Save writes under the
                // new path.
                if (t.IsRenamed)
                    t.FilePath = Path.Combine(Path.GetDirectoryName(t.FilePath), t.ValidName) + ".xml";

                return t;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (reader != null)
                    stream.Close();
            }
        }

        [XmlElement]
        public string Version
        {
            get { return version; }
            set { version = value; }
        }
        private string version;

        [XmlElement]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string name;

        [XmlElement]
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private string title;

        [XmlElement]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        private string description;

        // the episode title, edited in the recording info dialog
        [XmlElement]
        public string Subtitle { get; set; }

        [XmlElement]
        public PacketSize PacketSize
        {
            get { return packetSize; }
            set { packetSize = value; }
        }
        private PacketSize packetSize;

        // name usable as a file name
        [XmlIgnore]
        public string ValidName
        {
            get
            {
                // A null Name gives an empty string. Every character the platform forbids in file
                // names becomes an underscore, so A/B gives A_B.
                string validName = Name ?? string.Empty;
                foreach (char c in Path.GetInvalidFileNameChars())
                    validName = validName.Replace(c, '_');
                return validName;
            }
        }

        [XmlIgnore]
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }
        private string filePath;

        [XmlIgnore]
        public string FileName
        {
            // Strips both folder and extension, so dir/Show.xml gives Show. IsRenamed and
            // VideoTrackList compare against this value.
            get { return Path.GetFileNameWithoutExtension(FilePath); }
        }

        [XmlIgnore]
        public string FileExtension
        {
            get { return Path.GetExtension(FilePath); }
        }

        [XmlIgnore]
        public bool IsRenamed
        {
            // A track without a Name never counts as renamed. Otherwise any difference between the
            // current file name and ValidName counts, including a difference only in case.
            get { return !string.IsNullOrEmpty(Name) && FileName != ValidName; }
        }

        /// <summary>
        /// Each path string is written as a Segment element inside the FileSegments array.
        /// </summary>
        [XmlArray]
        [XmlArrayItem(Type = typeof(string), ElementName = "Segment")]
        public StringCollection FileSegments
        {
            get { return fileSegments; }
            set { fileSegments = value; }
        }
        private StringCollection fileSegments;

        // true if source file has been found by start, main track disabled otherwise
        [XmlElement]
        public bool Scanned
        {
            get { return scanned; }
            set { scanned = value; }
        }
        private bool scanned;

        [XmlElement]
        public long PcrPID
        {
            get { return pcrPID; }
            set { pcrPID = value; }
        }
        private long pcrPID;

        [XmlElement]
        public long PmtPID
        {
            get { return pmtPID; }
            set { pmtPID = value; }
        }
        private long pmtPID;

        [XmlElement]
        public long PmtProgramNr
        {
            get { return pmtProgramNr; }
            set { pmtProgramNr = value; }
        }
        private long pmtProgramNr;

        [XmlElement]
        public bool HasPAT
        {
            get { return hasPAT; }
            set { hasPAT = value; }
        }
        private bool hasPAT;

        [XmlElement]
        public long Size
        {
            get { return size; }
            set { size = value; }
        }
        private long size;

        [XmlElement]
        public long FirstSyncByte
        {
            get { return firstSyncByte; }
            set { firstSyncByte = value; }
        }
        private long firstSyncByte;

        [XmlElement]
        public Resolution Resolution
        {
            get { return resolution; }
            set { resolution = value; }
        }
        private Resolution resolution;

        // FramesPerSecond for video content
        [XmlElement]
        public FramesPerSecond FPS
        {
            get { return fps; }
            set { fps = value; }
        }
        private FramesPerSecond fps;

        [XmlElement]
        public AspectRatio AR
        {
            get { return ar; }
            set { ar = value; }
        }
        private AspectRatio ar;

        // times between I (IDR) frames
        [XmlElement]
        public long KeyFrameInterval
        {
            get { return keyFrameInterval; }
            set { keyFrameInterval = value; }
        }
        private long keyFrameInterval;

        [XmlElement]
        public bool OnlyGopPts
        {
            get { return onlyGopPts; }
            set { onlyGopPts = value; }
        }
        private bool onlyGopPts;

        // duration in miliseconds
        [XmlElement]
        public double Duration
        {
            get { return duration; }
            set { duration = value; }
        }
        private double duration;

        // true if source track has been lost
        [XmlElement]
        public bool IsSourceMissing
        {
            get { return m_isSourceMissing; }
            set { m_isSourceMissing = value; }
        }
        private bool m_isSourceMissing;

        // all cut intervals and cut-list global stuff
        [XmlArray]
        public CutList CutList
        {
            get { return cutList; }
            set { cutList = value; }
        }
        private CutList cutList;

        // collected errors when idxml-file is parsed
        [XmlArray]
        public ErrorList ErrorList
        {
            get { return errorList; }
            set { errorList = value; }
        }
        private ErrorList errorList;

        [XmlArray("FormatList")]
        public VideoFormatList FormatList
        {
            get { return formatList; }
            set { formatList = value; }
        }
        private VideoFormatList formatList;

        /// <summary>
        /// XmlSerializer only writes and reads the element types listed here, so every audio track
        /// in this list must be one of these two classes for serialization to work.
        /// </summary>
        [XmlArray]
        [XmlArrayItem(typeof(MpegAudioTrack))]
        [XmlArrayItem(typeof(Ac3AudioTrack))]
        public AudioTrackList AudioTracks
        {
            get { return audioTracks; }
            set { audioTracks = value; }
        }
        private AudioTrackList audioTracks;

        [XmlArray]
        [XmlArrayItem(typeof(OtherTrack))]
        public OtherTrackList OtherTracks
        {
            get { return otherTracks; }
            set { otherTracks = value; }
        }
        private OtherTrackList otherTracks;

        [XmlArray]
        public ChapterList ChapterList
        {
            get { return m_chapterList; }
            set { m_chapterList = value; }
        }
        private ChapterList m_chapterList;

        [XmlElement]
        public AutoChapterType AutoChapterMode
        {
            get { return m_autoChapterType; }
            set { m_autoChapterType = value; }
        }
        private AutoChapterType m_autoChapterType;

        /// <summary>
        /// The numeric values run from 0 to 7 in order and are not minute counts; for example,
        /// Min05 is 3. The XML text uses the member names.
        /// </summary>
        public enum AutoChapterType
        {
            [XmlEnum("None")] None = 0,
            [XmlEnum("Min01")] Min01 = 1,
            [XmlEnum("Min02")] Min02 = 2,
            [XmlEnum("Min05")] Min05 = 3,
            [XmlEnum("Min10")] Min10 = 4,
            [XmlEnum("Min15")] Min15 = 5,
            [XmlEnum("Min20")] Min20 = 6,
            [XmlEnum("Min30")] Min30 = 7,
        }

        [XmlIgnore]
        public string RecmlPath
        {
            // Appends to the full path including its extension, so track.xml gives
            // track.xml.Recml.
            get { return this.FilePath + ".Recml"; }
        }

        [XmlIgnore]
        public string IdxmlPath
        {
            // Built the same way as RecmlPath, so track.xml gives track.xml.idxml.
            get { return this.FilePath + ".idxml"; }
        }

        /// <summary>
        /// Duration is held in milliseconds, so 65432 gives 65.4 sec. The #.0 format drops the
        /// leading zero, so 500 gives .5 sec. FormatList must be set. The ?. only covers a missing
        /// TotalVideoFormatArea, in which case the text ends after the PID part.
        /// </summary>
        public override string ToString()
        {
            if (IsSourceMissing)
                return FileName + " - uninitialized";

            return 
                  FileName + "  "
                + (duration / 1000).ToString("#.0") + " sec."
                + " (PID=" + pcrPID.ToString() + "), "
                + FormatList.TotalVideoFormatArea?.ResolutionAndAspectAsString();
        }

        [XmlIgnore]
        public string Key
        {
            get { return m_key; }
            set { m_key = value; }
        }
        private string m_key;

        // byte colections: valid after scanning

        [XmlIgnore]
        public byte[] PatData
        {
            get { return patData; }
            set { patData = value; }
        }
        private byte[] patData;

        [XmlIgnore]
        public byte[] PmtData
        {
            get { return pmtData; }
            set { pmtData = value; }
        }
        private byte[] pmtData;

        [XmlIgnore]
        public byte[] PatPmtData
        {
            get 
            {
                // Rebuilt from PatData and PmtData on every read, so a change to either array
                // shows up in the next result.
                return PatMetaData.GetPatPmtData(PatData, PmtData);
            }
        }

        [XmlIgnore]
        public TimestampToPositionDictionary TimestampsToPositions
        {
            get { return m_timestampsToPositions; }
            set { m_timestampsToPositions = value; }
        }
        private TimestampToPositionDictionary m_timestampsToPositions;

        [XmlElement]
        public Timestamp FirstPts
        {
            get { return m_firstPts; }
            set { m_firstPts = value; }
        }
        private Timestamp m_firstPts;

        [XmlElement]
        public Timestamp LastPts
        {
            get { return m_lastPts; }
            set { m_lastPts = value; }
        }
        private Timestamp m_lastPts;

        // first and last PTS as raw values
        [XmlIgnore]
        public long Start
        {
            // Start and End read Ticks directly, so FirstPts and LastPts must be set before either
            // is used.
            get { return FirstPts.Ticks; }
        }

        [XmlIgnore]
        public long End
        {
            get { return LastPts.Ticks; }
        }

        [XmlElement]
        public Timestamp FirstPcr
        {
            get { return m_firstPcr; }
            set { m_firstPcr = value; }
        }
        private Timestamp m_firstPcr;

        [XmlElement]
        public Timestamp LastPcr
        {
            get { return m_lastPcr; }
            set { m_lastPcr = value; }
        }
        private Timestamp m_lastPcr;

        // PesPacketHeader: pid ==> pesStreamId
        [XmlIgnore]
        public Dictionary<long, byte> PidPesStreamId
        {
            get { return m_pidPesStreamId; }
            set { m_pidPesStreamId = value; }
        }
        private Dictionary<long, byte> m_pidPesStreamId;

        // HD preview image
        [XmlIgnore]
        public Image PreviewImage
        {
            get { return image; }
            set { image = value; }
        }
        private Image image;

        // number of menu buttons linking to this recording
        [XmlIgnore]
        public int MenuUsageCount { get; set; }

        // size of the remuxed recording in bytes
        [XmlIgnore]
        public long RemuxSize { get; set; }

        // false when the recording cannot be authored
        [XmlIgnore]
        public bool IsOK { get; set; }

        /// <summary>
        /// The cast throws for any object that is not a VideoTrack. Tracks without a LastPts sort
        /// before all others and count as equal to each other. The rest follow Timestamp's own
        /// ordering of LastPts.
        /// </summary>
        public int CompareTo(object obj)
        {
            VideoTrack other = (VideoTrack)obj;

            // ascending timestamp order

            if (this.LastPts == null)
                return other.LastPts == null ? 0 : -1;
            if (other.LastPts == null)
                return 1;

            return this.LastPts.CompareTo(other.LastPts);
        }

        /// <summary>
        /// Puts missing-source tracks first, then unscanned tracks, and only then falls back to
        /// CompareTo. For example, a scanned track with an earlier LastPts still comes after an
        /// unscanned one.
        /// </summary>
        public int CompareTo2(object obj)
        {
            VideoTrack other = (VideoTrack)obj;

            if (this.IsSourceMissing && !other.IsSourceMissing)
                return -1;
            if (other.IsSourceMissing && !this.IsSourceMissing)
                return 1;

            if (!this.Scanned && other.Scanned)
                return -1;
            if (!other.Scanned && this.Scanned)
                return 1;

            return this.CompareTo(other);
        }

        // returns the maximum file size when forwarded
        public long CalculateTargetFileSizeForAllFiles()
        {
            // Reads the current length of each segment file from disk, so a segment that no longer
            // exists makes FileInfo.Length throw. The cut byte total from CutList is subtracted
            // once from the whole sum.
            long fileSizeSum = 0;

            foreach (string path in FileSegments)
            {
                FileInfo fi = new FileInfo(path);
                fileSizeSum += fi.Length;
            }

            fileSizeSum -= CutList.TotalCuttedBytes;

            return QuickMath.UpRound(fileSizeSum, 2048);
        }

        /// <summary>
        /// When no total format area exists yet, CutList.CalcReal runs first. The property is read
        /// again afterwards, so whatever that call leaves there is returned, including null.
        /// </summary>
        public VideoFormatArea GetFinalVideoFormat()
        {
            if (FormatList.TotalVideoFormatArea == null)
                CutList.CalcReal();

            return FormatList.TotalVideoFormatArea;
        }

        /// <summary>
        /// Only ever marks the source as missing, when FilePath is null or no file exists there. It
        /// never clears IsSourceMissing and does not change Size.
        /// </summary>
        public void UpdateFileSize()
        {
            if (FilePath == null || !File.Exists(FilePath))
            {
                IsSourceMissing = true;
            }
        }

        /// <summary>
        /// The XML round trip gives the clone new copies of every serialized member, including the
        /// track, cut, chapter and format lists.
        /// </summary>
        public override object Clone()
        {
            MemoryStream ms = new MemoryStream();

            // will clone members that are [XmlIgnore]'d manually
            XmlSerializer ser = new XmlSerializer(typeof(VideoTrack));
            ser.Serialize(ms, this);
            ms.Position = 0;
            VideoTrack track = (VideoTrack)ser.Deserialize(ms);

            // set [XmlIgnore]'d members
            track.Key = this.Key;
            // FilePath is copied by hand because the XML carries no path.
            track.FilePath = this.FilePath;
            // The PAT and PMT arrays are copied, so the clone's data can change without affecting
            // the original.
            if (this.patData != null)
                track.patData = (byte[])this.patData.Clone();
            if (this.pmtData != null)
                track.pmtData = (byte[])this.pmtData.Clone();
            // The position dictionary is shared rather than copied, so edits made through either
            // track show in both.
            track.m_timestampsToPositions = this.m_timestampsToPositions;

            // The PES stream-id map gets its own copy, so the clone's entries can change
            // independently.
            if (m_pidPesStreamId != null)
                track.PidPesStreamId = new Dictionary<long, byte>(m_pidPesStreamId);
            if (this.image != null)
                track.PreviewImage = (Bitmap) this.PreviewImage.Clone();

            // MenuUsageCount, RemuxSize and IsOK are not carried over and start at 0, 0 and false
            // in the clone.
            return track;
        }
    }

    /// <summary>
    /// A long-to-long map that VideoTrack marks [XmlIgnore]. It is stored in its own binary file
    /// through the Basics.Utilities helpers.
    /// </summary>
    [XmlRoot]
    public class TimestampToPositionDictionary : Dictionary<long, long>
    {
        public void Save(string fileName)
        {
            Stream stream = null;
            BinaryWriter writer = null;

            try
            {
                // FileMode.Create truncates an existing file, and FileShare.None keeps other
                // handles from opening it while writing.
                stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
                writer = new BinaryWriter(stream);

                Basics.Utilities.SerializeDictionary<long, long>(writer, this);
            }
            finally
            {
                if (writer != null)
                    writer.Close();
                if (stream != null)
                    stream.Close();
            }
        }

        public static TimestampToPositionDictionary Load(string fileName)
        {
            Stream stream = null;
            BinaryReader reader = null;
            TimestampToPositionDictionary ttp = new TimestampToPositionDictionary();

            try
            {
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                reader = new BinaryReader(stream);
                // The dictionary is passed by ref, so the helper may replace it, and whatever
                // instance it leaves is returned. On an exception, the finally block still closes
                // the reader and stream, and the exception reaches the caller.
                Basics.Utilities.DeserializeDictionary<long, long>(reader, ref ttp);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (stream != null)
                    stream.Close();
            }

            return ttp;
        }
    }
}
