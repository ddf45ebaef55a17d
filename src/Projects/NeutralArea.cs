namespace TORBENIX.Projects
{
    /// <summary>
    /// An area of a track that is kept (the areas between the cuts).
    /// </summary>
    public class NeutralArea : BaseArea
    {
        public override object Clone()
        {
            // A new area with the same byte range and times as this one.
            NeutralArea area = new NeutralArea();
            area.Start = this.Start;
            area.End = this.End;
            area.StartTime = this.StartTime;
            area.EndTime = this.EndTime;
            return area;
        }
    }
}
