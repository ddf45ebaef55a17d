namespace TORBENIX.Services.MediaInfoV04 {
    //Answer of a query: its response info and the queried data
    public class QueryResponse {
        public ResponseInfo ResponseInfo;
        public string Response;
    }

    //Code and messages of an answer
    public class ResponseInfo {
        public int Code;
        public string Message;
        public string[] Languages;
        public string[] Messages;
        /// <summary>
        /// Compared with this PC's ID to detect locally made answers.
        /// </summary>
        public string ID;
    }
}
