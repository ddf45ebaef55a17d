namespace TORBENIX.Projects
{
    /// <summary>
    /// Areas of a track whose streams hold errors (collected when the idxml file is parsed).
    /// </summary>
    public class ErrorList : BaseAreaList<ErrorArea, ErrorList>
    {
    }
}
