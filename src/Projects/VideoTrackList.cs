/*
 * Keeps video tracks in a list and finds them by file name, by file-safe name, by key or by
 * reference. Each search returns the first match or -1. The string indexer prefers a file-name
 * match, and Clone copies every track through VideoTrack.Clone.
 */
using System;
using System.Collections.Generic;

namespace TORBENIX.Projects
{
    public class VideoTrackList : List<VideoTrack>, ICloneable
    {
        public bool Contains(string name)
        {
            // A name matches when it equals either a track's FileName or its ValidName, so two
            // tracks can answer to the same string.
            return (IndexByFilename(name) != -1 || IndexByName(name) != -1);
        }

        public int IndexByFilename(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (name == this[i].FileName)
                    return i;
            }

            return -1;
        }

        public int IndexByName(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (name == this[i].ValidName)
                    return i;
            }

            return -1;
        }

        public int IndexByKey(string key)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Key == key)
                    return i;
            }

            return -1;
        }

        public int IndexOf(VideoTrack track)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i] == track)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// When neither search matches, IndexByName returns -1 and the list indexer throws
        /// ArgumentOutOfRangeException, for both get and set.
        /// </summary>
        public VideoTrack this[string name]
        {
            get
            {
                if (IndexByFilename(name) != -1)
                    return this[IndexByFilename(name)];
                else
                    return this[IndexByName(name)];
            }
            set
            {
                if (IndexByFilename(name) != -1)
                    this[IndexByFilename(name)] = value;
                else
                    this[IndexByName(name)] = value;
            }
        }

        /// <summary>
        /// Each track is cloned, so the new list holds separate track objects. Their position
        /// dictionaries are still shared with the originals.
        /// </summary>
        public object Clone()
        {
            VideoTrackList l = new VideoTrackList();
            foreach (VideoTrack t in this)
                l.Add((VideoTrack)t.Clone());
            return l;
        }
    }
}
