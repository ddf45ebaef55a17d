
/*
 * Defines stream track kinds and transport packet sizes.
 */
namespace TORBENIX.Projects
{
    /// <summary>
    /// MpegAudio is pinned to 4, so no member has 3 and the later members continue from 5.
    /// </summary>
    public enum TrackType { Unknown, H264Video, MpegVideo, MpegAudio = 4, Ac3Audio, PAT, PMT, PCR, Teletext, DvbSubtitle };
    /// <summary>
    /// Each value is the packet length in bytes.
    /// </summary>
    public enum PacketSize { TS = 188, M2TS = 192}



}
