namespace TORBENIX.Authoring
{
    /// <summary>
    /// The medium in the selected burner, as a writer interface reports it.
    /// </summary>
    public class MediaInfo
    {
        // "blank" or "written"
        public string Status;
        // bytes written on the medium
        public long Size;
        // write speed of the burner (x), 0 when unknown
        public int Speed;

        /// <summary>
        /// Only status and size are shown; Speed is left out of the text.
        /// </summary>
        public override string ToString()
        {
            return Status + ", " + Size + " bytes";
        }
    }
}
