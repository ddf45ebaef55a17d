using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Web.Services.Protocols;

using TORBENIX.Services.SupportV04;
using TORBENIX.Basics;


namespace TORBENIX.Services {
    public class ServicesHelper {

        #region Webservice functions

        //Testing the service
        public static bool TestService() {
            try {
                // True whenever constructing the proxy does not throw.
                GetService<SupportV04.SupportV04Service>();
                return true;
            }
            catch {
                return false;
            }
        }

        //Returns an actual service
        public static T GetService<T>() where T : SoapHttpClientProtocol, new() {

            // Sets a process-wide callback on every call, so it applies to all HTTPS connections
            // made through ServicePointManager.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(customCertificateValidation);

            //Creating new websevice instance
            return new T();

        }

        // The following method is invoked by the RemoteCertificateValidationDelegate.
        internal static bool customCertificateValidation(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error) {
            // Only a valid, signed certificate is accepted.
            if (error == System.Net.Security.SslPolicyErrors.None) {
                // Any policy error, such as a name mismatch or chain problem, rejects the
                // connection.
                return true;
            }

            // In all other cases, return false.
            return false;
        }



        //Returns an error message for a response info
        public static string GetErrorMessage(SupportV04.ResponseInfo info) {

            //Content
            if (info.Code == 0) return Basics.Help.Language(info.Message);

            //Thrown if no data in table
            if (info.Code == 100) return Basics.Help.Language(info.Message);

            //Unknown
            return GetErrorMessage(info.Languages, info.Messages);
        }

        //Returns an error message for a response info
        public static string GetErrorMessage(TORBENIX.Services.MediaInfoV04.ResponseInfo info) {
            //Content
            if (info.Code == 0) return Basics.Help.Language(info.Message);

            //Thrown if no data in table
            if (info.Code == 100) return Basics.Help.Language(info.Message);

            //Unknown
            return GetErrorMessage(info.Languages, info.Messages);

        }


        //Returns an error message for the given language texts
        private static string GetErrorMessage(string[] languages, string[] text) {

            for (int count = 0; count < text.Length; count++) {
                // German text is preferred, then the first text, then a fixed message. Each
                // language code must have at least two characters, and languages must be at least
                // as long as text.
                switch (languages[count].Substring(0, 2)) {
                    case "de": return text[count];
                }
            }

            if (text.Length > 0) {
                return text[0];
            }
            else {
                return "Not found error!";
            }

        }

        //Event fired if password neads to be entered by the user
        public static event EventHandler ForceEnterPassword;

        //Event fired if a new password needs to be requested by the user
        public static event EventHandler RequestNewPassword;

        //Checks result and throws events
        public static bool CheckResponseInfo(SupportV04.ResponseInfo info) {
            // An answer carrying this PC's own ID is handled as code 998, whatever code it
            // reports.
            if (TORBENIX.Services.OnlineSupportAccessHelper.IsLocalTrusted(info.ID) == true) {
                return CheckResponseInfo(998, Basics.MetaDataService.TrustedError);
            }
            else {
                return CheckResponseInfo(info.Code, info.Message);
            }
        }

        //Checks result and throws events
        public static bool CheckResponseInfo(TORBENIX.Services.MediaInfoV04.ResponseInfo info) {
            if (OnlineSupportAccessHelper.IsLocalTrusted(info.ID) == true) {
                return CheckResponseInfo(998, Basics.MetaDataService.TrustedError);
            }
            else {
                return CheckResponseInfo(info.Code, info.Message);
            }
        }


        //Checks result and throws events
        private static bool CheckResponseInfo(int code, string message) {
            // Only code 0 returns true. Code 100 and all other unlisted codes take the default
            // branch.
            switch (code) {
                case 998:
                    //Verbose if untrsuted
                    if (TORBENIX.Basics.DebugLog.Instance != null) TORBENIX.Basics.DebugLog.Instance.Flush();
                    using (UntrustedErrorForm dialog = new UntrustedErrorForm()) {
                        dialog.ErrorText = message;
                        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) dialog.SendErrorFile();
                    }
                    break;

                //No errors -> return true
                case 0:
                    return true;

                //Forces user to enter password
                case 200:
                    if (ForceEnterPassword != null) {
                        // Raised with null sender and null arguments, so handlers must not use
                        // either.
                        ForceEnterPassword.Invoke(null, null);
                    }
                    break;

                //Requests a new password
                case 201:
                    if (RequestNewPassword != null) {
                        RequestNewPassword.Invoke(null, null);
                    }
                    break;

                default:
                    TORBENIX.Basics.UserMessages.ShowErrorMessage("Error: unexpected webservice code " + code.ToString() + " (" + message + ")");
                    break;

            }

            return false;
        }
        #endregion

    }
}
