using System;

namespace TORBENIX.Services {
    //Access of this installation to the online support
    public static class OnlineSupportAccessHelper {

        //The ID of this PC towards the support service
        public static string PcID = Environment.MachineName;

        //True if an answer carries the ID of this PC itself: then it was made locally, not by the trusted service
        public static bool IsLocalTrusted(string id) {
            // Null or empty IDs never count as local, whatever PcID holds.
            return String.IsNullOrEmpty(id) == false && id == PcID;
        }
    }
}
