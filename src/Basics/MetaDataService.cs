using TORBENIX.Services;
using TORBENIX.Services.SupportV04;

namespace TORBENIX.Basics
{
    // Queries of the support web service for the program's meta data
    public static class MetaDataService
    {
        // Message of an answer that does not come from the trusted service
        public static string TrustedError = "The answer of the support service could not be trusted.";

        // Identifies this program towards the service
        public static string Guid = System.Guid.NewGuid().ToString();
        /// <summary>
        /// Sent together with Guid in every query.
        /// </summary>
        public static int ProductID = 1;

        // Gets the receiver device list (a DataSet XML) from the service
        public static TORBENIX.Services.MediaInfoV04.QueryResponse GetDeviceList(SupportService service)
        {
            // Always asks for all device types, with the German language code.
            QueryResponse r = service.GetDeviceList(Guid, ProductID, DeviceType.All, LanguageCode.de);
            // Copies the SupportV04 answer into a MediaInfoV04 response, so callers handle a
            // single response type.
            TORBENIX.Services.MediaInfoV04.QueryResponse result = new TORBENIX.Services.MediaInfoV04.QueryResponse();
            result.Response = r.Xml;
            result.ResponseInfo = new TORBENIX.Services.MediaInfoV04.ResponseInfo();
            result.ResponseInfo.Code = r.Response.Code;
            result.ResponseInfo.Message = r.Response.Message;
            result.ResponseInfo.Languages = r.Response.Languages;
            result.ResponseInfo.Messages = r.Response.Messages;
            result.ResponseInfo.ID = r.Response.ID;
            return result;
        }
    }
}
