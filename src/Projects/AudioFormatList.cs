/*
 * Holds audio format areas and finds the one that covers a given timestamp.
 */
using System.Xml.Serialization;
using TORBENIX.Basics;

namespace TORBENIX.Projects
{
    public class AudioFormatList : BaseAreaList<AudioFormatArea, AudioFormatList>
    {

        public AudioFormatArea GetAudioFormatArea(Timestamp timestamp)
        {
            foreach (AudioFormatArea area in this)
            {
                // Each area is half-open: a timestamp equal to StartTime matches, but one equal to
                // EndTime does not, so two touching areas never both match. The first match in
                // list order wins, and null means no area covers the timestamp.
                if (timestamp < area.StartTime)
                    continue;
                if (timestamp >= area.EndTime)
                    continue;

                return area;
            }

            return null;
        }
    }
}
