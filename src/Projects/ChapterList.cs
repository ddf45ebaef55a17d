/*
 * Keeps chapters sorted with ItemsChanged notification, in the same way as the area lists. It also
 * builds a chapter list from neutral areas, dropping short ones and moving the boundaries between
 * neighbouring chapters.
 */
using System;
using System.Collections.Generic;

namespace TORBENIX.Projects
{
    public class ChapterList : List<Chapter>, ICloneable
    {
        // Property Fields
        private EventHandler<TORBENIX.Basics.GenericEventArgs<Chapter>> ItemsChangedE;

        /// <summary>
        /// Sorts after each add, using Chapter's default ordering.
        /// </summary>
        public new void Add(Chapter item)
        {
            base.Add(item);
            base.Sort();
            this.RaiseItemsChanged(item);
        }

        public new void Insert(int index, Chapter item)
        {
            base.Insert(index, item);
            this.RaiseItemsChanged(item);
        }

        public new void Clear()
        {
            base.Clear();
            this.RaiseItemsChanged();
        }

        public new void RemoveAt(int index)
        {
            Chapter area = this[index];

            base.RemoveAt(index);
            this.RaiseItemsChanged(area);
        }

        public new void Remove(Chapter item)
        {
            base.Remove(item);
            this.RaiseItemsChanged(item);
        }

        public void RaiseItemsChanged()
        {
            if (this.ItemsChangedE != null)
                ItemsChangedE(this, new TORBENIX.Basics.GenericEventArgs<Chapter>());
        }

        public void RaiseItemsChanged(Chapter item)
        {
            if (this.ItemsChangedE != null)
                ItemsChangedE(this, new TORBENIX.Basics.GenericEventArgs<Chapter>(item));
        }

        public event EventHandler<TORBENIX.Basics.GenericEventArgs<Chapter>> ItemsChanged
        {
            add { this.ItemsChangedE = (EventHandler<TORBENIX.Basics.GenericEventArgs<Chapter>>)Delegate.Combine(this.ItemsChangedE, value); }
            remove { this.ItemsChangedE = (EventHandler<TORBENIX.Basics.GenericEventArgs<Chapter>>)Delegate.Remove(this.ItemsChangedE, value); }
        }

        public object Clone()
        {
            ChapterList list = new ChapterList();

            foreach (Chapter element in this)
            {
                list.Add((Chapter)element.Clone());
            }
            return list;
        }

        public List<object> GetObjectList()
        {
            List<object> result = new List<object>();
            foreach (Chapter item in this)
            {
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Each area is copied into a new Chapter and normalized before its length is checked, so
        /// areas given with start and end swapped are kept too. Chapters of 5000 ms or less are
        /// dropped.
        /// </summary>
        public static ChapterList GetChapterList(NeutralAreaList list)
        {
            ChapterList result = new ChapterList();
            Chapter chap;
            // i counts the chapters kept so far, so shifts is indexed by kept chapter, not by
            // input area.
            int i = 0;
            int[] shifts = new int[list.Count];
            foreach (NeutralArea item in list)
            {
                chap = new Chapter();
                chap.Start = item.Start;
                chap.End = item.End;
                chap.StartTime = item.StartTime;
                chap.EndTime = item.EndTime;
                chap.Normalize();

                if (chap.Duration.ConvertToMilliseconds() > 5000)
                {
                    int min;
                    if (i > 0)
                    {
                        // Takes the gap from the previous chapter's end to this start, rounds it
                        // to whole seconds and multiplies by 10000: a 2000 ms gap gives 20000. A
                        // gap that rounds to 0 seconds gives 0, and an overlap gives a negative
                        // value.
                        min = Convert.ToInt32(TimeConverter.ConvertTimestamp(chap.StartTime.ToMilliseconds() - result[i - 1].EndTime.ToMilliseconds()).TotalSeconds)*10000;
                        shifts[i] = min;
                    }
                    else
                        min = 0;

                    // Adds one per whole minute of duration: 150000 ms adds 2.
                    if (chap.Duration.ConvertToMilliseconds() > 60000)
                    {
                        shifts[i] += Convert.ToInt32(chap.Duration.ConvertToMilliseconds() / 60000);
                    }
                    // Only a positive gap moves the boundary: both neighbours move by half of min.
                    // When this chapter's shift is positive, half of min is also added to the
                    // previous chapter's shift.
                    if (min > 0)
                    {
                        if (shifts[i]>0)
                            shifts[i-1] += min/2;
                        result[i-1].EndTime -= min/2;
                        chap.StartTime += min/2;
                    }
                    i++;
                    result.Add(chap);
                }
            }
            // Second pass: each positive shift moves the end of chapter j back and the start of
            // chapter j + 1 forward by that amount. The last chapter has no successor and is
            // skipped.
            for (int j = 0; j < shifts.Length; j++)
            {
                if (shifts[j] > 0 && j + 1 < result.Count)
                {
                    result[j].EndTime -= shifts[j];
                    result[j + 1].StartTime += shifts[j];
                }
            }
            return result;
        }
    }
}
