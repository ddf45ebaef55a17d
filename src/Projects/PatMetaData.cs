using System;

namespace TORBENIX.Projects
{
    /// <summary>
    /// The program tables (PAT and PMT packets) of a recording.
    /// </summary>
    public static class PatMetaData
    {
        // PAT packet followed by the PMT packet, as they start a remuxed stream
        public static byte[] GetPatPmtData(byte[] patData, byte[] pmtData)
        {
            // Both tables are needed, so the result is null while either one is missing.
            if (patData == null || pmtData == null)
                return null;

            // PAT first, then PMT. For example, 188 and 188 bytes give a 376-byte array.
            byte[] data = new byte[patData.Length + pmtData.Length];
            patData.CopyTo(data, 0);
            pmtData.CopyTo(data, patData.Length);
            return data;
        }
    }
}
