/*
 * Holds cut areas and builds them from neutral areas. It also computes the spans a track keeps
 * between its cuts and sums the cuts' durations and byte counts.
 */
using System;
using System.Collections.Generic;
using TORBENIX.Basics;
using TORBENIX.Projects;

namespace TORBENIX.Projects
{
    public class CutList : BaseAreaList<CutArea, CutList>
    {
        /// <summary>
        /// Returns the spans between cuts from FirstPts to LastPts. With FirstPts 0, cuts 10-20 and
        /// 30-40 and LastPts 100, it yields 0-10, 20-30 and 40-100. It works on a clone, so the
        /// track's own list is untouched, and it returns an empty list when the track has no cuts.
        /// </summary>
        public static CutList GetReversedCutList(VideoTrack track)
        {
            CutList CutReverse = new CutList();

            if (track.CutList.Count > 0)
            {
                CutList tempCuts = (CutList)track.CutList.Clone();

                CutArea area = new CutArea();
                area.StartTime = track.FirstPts;

                CutArea tempArea;
                // Find takes the first remaining cut, in list order, that starts after the current
                // span's start; a cut starting at or before it is never picked.
                while ((tempArea = tempCuts.Find(delegate(CutArea cut) { return cut.StartTime > area.StartTime; })) != null)
                {
                    area.EndTime = tempArea.StartTime;
                    CutReverse.Add((CutArea)area.Clone());
                    area.StartTime = tempArea.EndTime;
                    tempCuts.Remove(tempArea);
                }
                area.EndTime = track.LastPts;
                CutReverse.Add((CutArea)area.Clone());
            }
            return CutReverse;
        }
        
        public static CutList GetCutList(NeutralAreaList list)
        {
            CutList result = new CutList();
            CutArea area;
            foreach (NeutralArea item in list)
            {
                area = new CutArea();
                area.Start = item.Start;
                area.End = item.End;
                area.StartTime = item.StartTime;
                area.EndTime = item.EndTime;
                area.Normalize();
                result.Add(area);
            }
            return result;
        }

        public Timestamp Duration
        {
            get
            {
                Timestamp diff = new Timestamp(0);
                // Sums over a snapshot array; an empty list gives Timestamp(0).
                foreach (CutArea item in base.ToArray())
                {
                    diff += item.Duration;
                }
                return diff;
            }
        }

        /// <summary>
        /// Bytes of the source that all cuts remove together (valid after CalcReal).
        /// </summary>
        public long TotalCuttedBytes
        {
            get
            {
                long bytes = 0;
                foreach (CutArea item in this)
                {
                    bytes += item.fileSizeBytes;
                }
                return bytes;
            }
        }

        /// <summary>
        /// Calculates the real cuts: normalized, in order, with the bytes each one removes.
        /// </summary>
        public void CalcReal()
        {
            foreach (CutArea item in this)
            {
                item.Normalize();
                // Normalizes first so that Length is not negative for a reversed area, and sorts
                // afterward because normalizing can change Start.
                item.fileSizeBytes = item.Length;
            }
            base.Sort();
        }
    }
}
