/*
 * Holds audio tracks, finds them by PID with a linear scan and deep-copies them; the comparer
 * class orders tracks by PID in the same way as SortByPID.
 */
using System;
using System.Collections.Generic;

namespace TORBENIX.Projects
{
    public class AudioTrackList : List<AudioTrack>, ICloneable
    {
        /// <summary>
        /// Overloads List.Contains with a PID lookup; each track's int PID is widened to long for
        /// the comparison.
        /// </summary>
        public bool Contains(long pid)
        {
            foreach (AudioTrack track in this)
            {
                if (track.PID == pid)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first track with that PID, or null when none matches.
        /// </summary>
        public AudioTrack Get(long pid)
        {
            foreach (AudioTrack track in this)
            {
                if (track.PID == pid)
                    return track;
            }
            return null;
        }

        public void SortByPID()
        {
            this.Sort(delegate(AudioTrack t1, AudioTrack t2) { return t1.PID.CompareTo(t2.PID); });
        }

        #region ICloneable Members

        /// <summary>
        /// Each track's virtual Clone keeps its runtime type, so an Ac3AudioTrack is copied as an
        /// Ac3AudioTrack.
        /// </summary>
        public object Clone()
        {
            AudioTrackList clone = new AudioTrackList();
            foreach (AudioTrack item in this)
            {
                clone.Add((AudioTrack)item.Clone());
            }
            return clone;
        }

        #endregion
    }

    internal class AudioTrackPidComparer : IComparer<AudioTrack>
    {
        public AudioTrackPidComparer()
        {
        }

        public int Compare(AudioTrack t1, AudioTrack t2)
        {
            return t1.PID.CompareTo(t2.PID);
        }
    }
}
