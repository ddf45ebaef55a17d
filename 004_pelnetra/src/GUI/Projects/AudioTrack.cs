using System.Xml.Serialization;
using TORBENIX.Util;
using TORBENIX.Basics;
using TORBENIX.Cutting;
using TORBENIX.AccessToIndividualFrames;
using TORBENIX.PacketForwarding;
using TORBENIX.PidProcessing;

namespace TORBENIX.Projects
{
    public class AudioFormatList : BaseAreaList<AudioFormatArea, AudioFormatList>
    {

        public AudioFormatArea GetVideoFormatArea(Timestamp timestamp)
        {
            foreach (AudioFormatArea area in this)
            {
                if (timestamp < area.StartPosition)
                    continue;
                if (timestamp >= area.EndPosition)
                    continue;

                return area;
            }

            return null;
        }
    }
}
