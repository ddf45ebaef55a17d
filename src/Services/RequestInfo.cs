using System;
using System.Collections.Generic;

namespace TORBENIX.Services {
    //Records the requests made to the support web service
    public class RequestInfo {

        //One call of a service operation
        public class ServiceCall {
            public string Method;
            public DateTime Time;

            public ServiceCall(string method) {
                this.Method = method;
                // Local wall-clock time at construction.
                this.Time = DateTime.Now;
            }
        }

        //One web request with the calls made up to it
        public class WebRequestEntry {
            public Uri Uri;
            public ServiceCall[] Calls;
            public bool Local;
        }

        public static RequestInfo Instance = new RequestInfo();

        public List<WebRequestEntry> Requests = new List<WebRequestEntry>();

        //Stores a web request about to be sent
        public void StoreGetWebRequest(Uri uri, ServiceCall[] calls, bool local) {
            WebRequestEntry entry = new WebRequestEntry();
            entry.Uri = uri;
            // The entry shares the caller's array, so later changes to it show here.
            entry.Calls = calls;
            entry.Local = local;
            // Anyone reading or iterating Requests must take the same lock to avoid a concurrent
            // Add.
            lock (this.Requests) {
                this.Requests.Add(entry);
            }
        }
    }
}
