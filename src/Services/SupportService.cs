/*
 * Wraps the SupportV04 client so each web request is first recorded, with the calls made so far,
 * before the base class builds it.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace TORBENIX.Services {
    public class SupportService : SupportV04.SupportV04Service {

        #region Manually manipulate sections of the URL by overriding the getwebrequest method


        protected override WebRequest GetWebRequest(Uri uri) {
            // ToArray copies the calls into a new array at this moment.
            TORBENIX.Services.RequestInfo.ServiceCall[] calls = staticCallsMade.ToArray();
            TORBENIX.Services.RequestInfo.Instance.StoreGetWebRequest(uri, calls, false);

            return base.GetWebRequest(uri);
        }



        #endregion

    }
}
