namespace DvdAuthor.Properties
{
    // texts of the DVD authoring tools
    internal static class Strings
    {
        internal static string Title_it_compress
        {
            // A fixed English text. Nothing is looked up by culture.
            get { return "Compressing the DVD..."; }
        }
    }
}
