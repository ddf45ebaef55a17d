namespace TORBENIX.Services.SupportV04 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SupportBinding", Namespace="urn:Support")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(LicenceResponse))]
    public class SupportV04Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetLicenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback SelectLicenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback SelectReceiverOperationCompleted;
        
        private System.Threading.SendOrPostCallback RequestCustomerPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReceiverListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDeviceListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFtpSettingsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOemInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSupportVideoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUpdateInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendUserDevicesOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        protected static System.Collections.Concurrent.BlockingCollection<TORBENIX.Services.RequestInfo.ServiceCall> staticCallsMade = new System.Collections.Concurrent.BlockingCollection<TORBENIX.Services.RequestInfo.ServiceCall>();
        
        /// <remarks/>
        public SupportV04Service() {
            this.Url = global::TORBENIX.Services.Properties.Settings.Default.Services_SupportV04_SupportV04Service;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get { return base.Url; }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get { return base.UseDefaultCredentials; }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event GetLicenceCompletedEventHandler GetLicenceCompleted;
        
        /// <remarks/>
        public event SelectLicenceCompletedEventHandler SelectLicenceCompleted;
        
        /// <remarks/>
        public event SelectReceiverCompletedEventHandler SelectReceiverCompleted;
        
        /// <remarks/>
        public event RequestCustomerPasswordCompletedEventHandler RequestCustomerPasswordCompleted;
        
        /// <remarks/>
        public event GetReceiverListCompletedEventHandler GetReceiverListCompleted;
        
        /// <remarks/>
        public event GetDeviceListCompletedEventHandler GetDeviceListCompleted;
        
        /// <remarks/>
        public event GetFtpSettingsCompletedEventHandler GetFtpSettingsCompleted;
        
        /// <remarks/>
        public event GetOemInfoCompletedEventHandler GetOemInfoCompleted;
        
        /// <remarks/>
        public event GetSupportVideoCompletedEventHandler GetSupportVideoCompleted;
        
        /// <remarks/>
        public event GetUpdateInfoCompletedEventHandler GetUpdateInfoCompleted;
        
        /// <remarks/>
        public event SendReportCompletedEventHandler SendReportCompleted;
        
        /// <remarks/>
        public event SendUserDevicesCompletedEventHandler SendUserDevicesCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public LicenceResponse[] GetLicence(string guid, int product_ID, int customer_ID, string password) {
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("GetLicence"));
            object[] results = this.Invoke("GetLicence", new object[] {
                    guid,
                    product_ID,
                    customer_ID,
                    password});
            return ((LicenceResponse[])(results[0]));
        }
        
        /// <remarks/>
        public void GetLicenceAsync(string guid, int product_ID, int customer_ID, string password) {
            this.GetLicenceAsync(guid, product_ID, customer_ID, password, null);
        }
        
        /// <remarks/>
        public void GetLicenceAsync(string guid, int product_ID, int customer_ID, string password, object userState) {
            if ((this.GetLicenceOperationCompleted == null)) {
                this.GetLicenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenceOperationCompleted);
            }
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("GetLicence"));
            this.InvokeAsync("GetLicence", new object[] {
                    guid,
                    product_ID,
                    customer_ID,
                    password}, this.GetLicenceOperationCompleted, userState);
        }
        
        private void OnGetLicenceOperationCompleted(object arg) {
            if ((this.GetLicenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLicenceCompleted(this, new GetLicenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public ResponseInfo SelectLicence(string guid, int product_ID, int customer_ID, string password, string pc_ID, int user_ID, int InvoicePosition_ID) {
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("SelectLicence"));
            object[] results = this.Invoke("SelectLicence", new object[] {
                    guid,
                    product_ID,
                    customer_ID,
                    password,
                    pc_ID,
                    user_ID,
                    InvoicePosition_ID});
            return ((ResponseInfo)(results[0]));
        }
        
        /// <remarks/>
        public void SelectLicenceAsync(string guid, int product_ID, int customer_ID, string password, string pc_ID, int user_ID, int InvoicePosition_ID) {
            this.SelectLicenceAsync(guid, product_ID, customer_ID, password, pc_ID, user_ID, InvoicePosition_ID, null);
        }
        
        /// <remarks/>
        public void SelectLicenceAsync(string guid, int product_ID, int customer_ID, string password, string pc_ID, int user_ID, int InvoicePosition_ID, object userState) {
            if ((this.SelectLicenceOperationCompleted == null)) {
                this.SelectLicenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSelectLicenceOperationCompleted);
            }
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("SelectLicence"));
            this.InvokeAsync("SelectLicence", new object[] {
                    guid,
                    product_ID,
                    customer_ID,
                    password,
                    pc_ID,
                    user_ID,
                    InvoicePosition_ID}, this.SelectLicenceOperationCompleted, userState);
        }
        
        private void OnSelectLicenceOperationCompleted(object arg) {
            if ((this.SelectLicenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SelectLicenceCompleted(this, new SelectLicenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public ResponseInfo SelectReceiver(string guid, int product_ID, int user_ID, string pc_ID, int receiver_ID) {
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("SelectReceiver"));
            object[] results = this.Invoke("SelectReceiver", new object[] {
                    guid,
                    product_ID,
                    user_ID,
                    pc_ID,
                    receiver_ID});
            return ((ResponseInfo)(results[0]));
        }
        
        /// <remarks/>
        public void SelectReceiverAsync(string guid, int product_ID, int user_ID, string pc_ID, int receiver_ID) {
            this.SelectReceiverAsync(guid, product_ID, user_ID, pc_ID, receiver_ID, null);
        }
        
        /// <remarks/>
        public void SelectReceiverAsync(string guid, int product_ID, int user_ID, string pc_ID, int receiver_ID, object userState) {
            if ((this.SelectReceiverOperationCompleted == null)) {
                this.SelectReceiverOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSelectReceiverOperationCompleted);
            }
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("SelectReceiver"));
            this.InvokeAsync("SelectReceiver", new object[] {
                    guid,
                    product_ID,
                    user_ID,
                    pc_ID,
                    receiver_ID}, this.SelectReceiverOperationCompleted, userState);
        }
        
        private void OnSelectReceiverOperationCompleted(object arg) {
            if ((this.SelectReceiverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SelectReceiverCompleted(this, new SelectReceiverCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public ResponseInfo RequestCustomerPassword(string guid, int product_ID, string email) {
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("RequestCustomerPassword"));
            object[] results = this.Invoke("RequestCustomerPassword", new object[] {
                    guid,
                    product_ID,
                    email});
            return ((ResponseInfo)(results[0]));
        }
        
        /// <remarks/>
        public void RequestCustomerPasswordAsync(string guid, int product_ID, string email) {
            this.RequestCustomerPasswordAsync(guid, product_ID, email, null);
        }
        
        /// <remarks/>
        public void RequestCustomerPasswordAsync(string guid, int product_ID, string email, object userState) {
            if ((this.RequestCustomerPasswordOperationCompleted == null)) {
                this.RequestCustomerPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRequestCustomerPasswordOperationCompleted);
            }
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("RequestCustomerPassword"));
            this.InvokeAsync("RequestCustomerPassword", new object[] {
                    guid,
                    product_ID,
                    email}, this.RequestCustomerPasswordOperationCompleted, userState);
        }
        
        private void OnRequestCustomerPasswordOperationCompleted(object arg) {
            if ((this.RequestCustomerPasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RequestCustomerPasswordCompleted(this, new RequestCustomerPasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public QueryResponse GetReceiverList(string guid, int product_ID, ReceiverType type, LanguageCode language) {
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("GetReceiverList"));
            object[] results = this.Invoke("GetReceiverList", new object[] {
                    guid,
                    product_ID,
                    type,
                    language});
            return ((QueryResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetReceiverListAsync(string guid, int product_ID, ReceiverType type, LanguageCode language) {
            this.GetReceiverListAsync(guid, product_ID, type, language, null);
        }
        
        /// <remarks/>
        public void GetReceiverListAsync(string guid, int product_ID, ReceiverType type, LanguageCode language, object userState) {
            if ((this.GetReceiverListOperationCompleted == null)) {
                this.GetReceiverListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetReceiverListOperationCompleted);
            }
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("GetReceiverList"));
            this.InvokeAsync("GetReceiverList", new object[] {
                    guid,
                    product_ID,
                    type,
                    language}, this.GetReceiverListOperationCompleted, userState);
        }
        
        private void OnGetReceiverListOperationCompleted(object arg) {
            if ((this.GetReceiverListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetReceiverListCompleted(this, new GetReceiverListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public QueryResponse GetDeviceList(string guid, int product_ID, DeviceType type, LanguageCode language) {
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("GetDeviceList"));
            object[] results = this.Invoke("GetDeviceList", new object[] {
                    guid,
                    product_ID,
                    type,
                    language});
            return ((QueryResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetDeviceListAsync(string guid, int product_ID, DeviceType type, LanguageCode language) {
            this.GetDeviceListAsync(guid, product_ID, type, language, null);
        }
        
        /// <remarks/>
        public void GetDeviceListAsync(string guid, int product_ID, DeviceType type, LanguageCode language, object userState) {
            if ((this.GetDeviceListOperationCompleted == null)) {
                this.GetDeviceListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDeviceListOperationCompleted);
            }
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("GetDeviceList"));
            this.InvokeAsync("GetDeviceList", new object[] {
                    guid,
                    product_ID,
                    type,
                    language}, this.GetDeviceListOperationCompleted, userState);
        }
        
        private void OnGetDeviceListOperationCompleted(object arg) {
            if ((this.GetDeviceListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDeviceListCompleted(this, new GetDeviceListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse GetFtpSettings(string guid, int product_ID) {
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("GetFtpSettings"));
            object[] results = this.Invoke("GetFtpSettings", new object[] {
                    guid,
                    product_ID});
            return ((StringResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetFtpSettingsAsync(string guid, int product_ID) {
            this.GetFtpSettingsAsync(guid, product_ID, null);
        }
        
        /// <remarks/>
        public void GetFtpSettingsAsync(string guid, int product_ID, object userState) {
            if ((this.GetFtpSettingsOperationCompleted == null)) {
                this.GetFtpSettingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFtpSettingsOperationCompleted);
            }
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("GetFtpSettings"));
            this.InvokeAsync("GetFtpSettings", new object[] {
                    guid,
                    product_ID}, this.GetFtpSettingsOperationCompleted, userState);
        }
        
        private void OnGetFtpSettingsOperationCompleted(object arg) {
            if ((this.GetFtpSettingsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetFtpSettingsCompleted(this, new GetFtpSettingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public QueryResponse GetOemInfo(string guid, int oem_ID, FunctionType function, int handling_ID, int receiver_ID, int product_ID) {
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("GetOemInfo"));
            object[] results = this.Invoke("GetOemInfo", new object[] {
                    guid,
                    oem_ID,
                    function,
                    handling_ID,
                    receiver_ID,
                    product_ID});
            return ((QueryResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetOemInfoAsync(string guid, int oem_ID, FunctionType function, int handling_ID, int receiver_ID, int product_ID) {
            this.GetOemInfoAsync(guid, oem_ID, function, handling_ID, receiver_ID, product_ID, null);
        }
        
        /// <remarks/>
        public void GetOemInfoAsync(string guid, int oem_ID, FunctionType function, int handling_ID, int receiver_ID, int product_ID, object userState) {
            if ((this.GetOemInfoOperationCompleted == null)) {
                this.GetOemInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetOemInfoOperationCompleted);
            }
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("GetOemInfo"));
            this.InvokeAsync("GetOemInfo", new object[] {
                    guid,
                    oem_ID,
                    function,
                    handling_ID,
                    receiver_ID,
                    product_ID}, this.GetOemInfoOperationCompleted, userState);
        }
        
        private void OnGetOemInfoOperationCompleted(object arg) {
            if ((this.GetOemInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetOemInfoCompleted(this, new GetOemInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse GetSupportVideo(string guid, LanguageCode language, SearchOperatorType searchOperator, string searchString, int product_ID) {
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("GetSupportVideo"));
            object[] results = this.Invoke("GetSupportVideo", new object[] {
                    guid,
                    language,
                    searchOperator,
                    searchString,
                    product_ID});
            return ((StringResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetSupportVideoAsync(string guid, LanguageCode language, SearchOperatorType searchOperator, string searchString, int product_ID) {
            this.GetSupportVideoAsync(guid, language, searchOperator, searchString, product_ID, null);
        }
        
        /// <remarks/>
        public void GetSupportVideoAsync(string guid, LanguageCode language, SearchOperatorType searchOperator, string searchString, int product_ID, object userState) {
            if ((this.GetSupportVideoOperationCompleted == null)) {
                this.GetSupportVideoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSupportVideoOperationCompleted);
            }
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("GetSupportVideo"));
            this.InvokeAsync("GetSupportVideo", new object[] {
                    guid,
                    language,
                    searchOperator,
                    searchString,
                    product_ID}, this.GetSupportVideoOperationCompleted, userState);
        }
        
        private void OnGetSupportVideoOperationCompleted(object arg) {
            if ((this.GetSupportVideoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSupportVideoCompleted(this, new GetSupportVideoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public QueryResponse GetUpdateInfo(string guid, int product_ID, LanguageCode language) {
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("GetUpdateInfo"));
            object[] results = this.Invoke("GetUpdateInfo", new object[] {
                    guid,
                    product_ID,
                    language});
            return ((QueryResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetUpdateInfoAsync(string guid, int product_ID, LanguageCode language) {
            this.GetUpdateInfoAsync(guid, product_ID, language, null);
        }
        
        /// <remarks/>
        public void GetUpdateInfoAsync(string guid, int product_ID, LanguageCode language, object userState) {
            if ((this.GetUpdateInfoOperationCompleted == null)) {
                this.GetUpdateInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUpdateInfoOperationCompleted);
            }
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("GetUpdateInfo"));
            this.InvokeAsync("GetUpdateInfo", new object[] {
                    guid,
                    product_ID,
                    language}, this.GetUpdateInfoOperationCompleted, userState);
        }
        
        private void OnGetUpdateInfoOperationCompleted(object arg) {
            if ((this.GetUpdateInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUpdateInfoCompleted(this, new GetUpdateInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse SendReport(string guid, string subject, string text, ReportFormat format, ReportTo to, int priority, string addressor) {
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("SendReport"));
            object[] results = this.Invoke("SendReport", new object[] {
                    guid,
                    subject,
                    text,
                    format,
                    to,
                    priority,
                    addressor});
            return ((StringResponse)(results[0]));
        }
        
        /// <remarks/>
        public void SendReportAsync(string guid, string subject, string text, ReportFormat format, ReportTo to, int priority, string addressor) {
            this.SendReportAsync(guid, subject, text, format, to, priority, addressor, null);
        }
        
        /// <remarks/>
        public void SendReportAsync(string guid, string subject, string text, ReportFormat format, ReportTo to, int priority, string addressor, object userState) {
            if ((this.SendReportOperationCompleted == null)) {
                this.SendReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendReportOperationCompleted);
            }
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("SendReport"));
            this.InvokeAsync("SendReport", new object[] {
                    guid,
                    subject,
                    text,
                    format,
                    to,
                    priority,
                    addressor}, this.SendReportOperationCompleted, userState);
        }
        
        private void OnSendReportOperationCompleted(object arg) {
            if ((this.SendReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendReportCompleted(this, new SendReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse SendUserDevices(string guid, int user_ID, ArrayOfDeviceIds deviceIdArr) {
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("SendUserDevices"));
            object[] results = this.Invoke("SendUserDevices", new object[] {
                    guid,
                    user_ID,
                    deviceIdArr});
            return ((StringResponse)(results[0]));
        }
        
        /// <remarks/>
        public void SendUserDevicesAsync(string guid, int user_ID, ArrayOfDeviceIds deviceIdArr) {
            this.SendUserDevicesAsync(guid, user_ID, deviceIdArr, null);
        }
        
        /// <remarks/>
        public void SendUserDevicesAsync(string guid, int user_ID, ArrayOfDeviceIds deviceIdArr, object userState) {
            if ((this.SendUserDevicesOperationCompleted == null)) {
                this.SendUserDevicesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendUserDevicesOperationCompleted);
            }
            staticCallsMade.Add(new TORBENIX.Services.RequestInfo.ServiceCall("SendUserDevices"));
            this.InvokeAsync("SendUserDevices", new object[] {
                    guid,
                    user_ID,
                    deviceIdArr}, this.SendUserDevicesOperationCompleted, userState);
        }
        
        private void OnSendUserDevicesOperationCompleted(object arg) {
            if ((this.SendUserDevicesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendUserDevicesCompleted(this, new SendUserDevicesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LicenceResponse {
        
        private ResponseInfo responseField;
        
        private string licenceKeyField;
        
        private string licenceNameField;
        
        private int invoicePosition_IDField;
        
        /// <remarks/>
        public ResponseInfo Response {
            get {
                return this.responseField;
            }
            set {
                this.responseField = value;
            }
        }
        
        /// <remarks/>
        public string LicenceKey {
            get {
                return this.licenceKeyField;
            }
            set {
                this.licenceKeyField = value;
            }
        }
        
        /// <remarks/>
        public string LicenceName {
            get {
                return this.licenceNameField;
            }
            set {
                this.licenceNameField = value;
            }
        }
        
        /// <remarks/>
        public int InvoicePosition_ID {
            get {
                return this.invoicePosition_IDField;
            }
            set {
                this.invoicePosition_IDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ResponseInfo {
        
        private int codeField;
        
        private string textField;
        
        private string langField;
        
        private string messageField;
        
        private string[] languagesField;
        
        private string[] messagesField;
        
        private string idField;
        
        /// <remarks/>
        public int Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        /// <remarks/>
        public string Lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
        
        /// <remarks/>
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public string[] Languages {
            get {
                return this.languagesField;
            }
            set {
                this.languagesField = value;
            }
        }
        
        /// <remarks/>
        public string[] Messages {
            get {
                return this.messagesField;
            }
            set {
                this.messagesField = value;
            }
        }
        
        /// <remarks/>
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ArrayOfDeviceIds {
        
        private int[] deviceIdArrField;
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public int[] deviceIdArr {
            get {
                return this.deviceIdArrField;
            }
            set {
                this.deviceIdArrField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class StringResponse {
        
        private ResponseInfo responseField;
        
        private string stringField;
        
        /// <remarks/>
        public ResponseInfo Response {
            get {
                return this.responseField;
            }
            set {
                this.responseField = value;
            }
        }
        
        /// <remarks/>
        public string String {
            get {
                return this.stringField;
            }
            set {
                this.stringField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class QueryResponse {
        
        private ResponseInfo responseField;
        
        private string xmlField;
        
        /// <remarks/>
        public ResponseInfo Response {
            get {
                return this.responseField;
            }
            set {
                this.responseField = value;
            }
        }
        
        /// <remarks/>
        public string Xml {
            get {
                return this.xmlField;
            }
            set {
                this.xmlField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetLicenceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetLicenceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public LicenceResponse[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LicenceResponse[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public enum ReceiverType {
        /// <remarks/>
        All,
        
        /// <remarks/>
        Satellite,
        
        /// <remarks/>
        Cable,
        
        /// <remarks/>
        Terrestrial,
        
        /// <remarks/>
        IPTV,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public enum LanguageCode {
        /// <remarks/>
        de,
        
        /// <remarks/>
        en,
        
        /// <remarks/>
        fr,
        
        /// <remarks/>
        it,
        
        /// <remarks/>
        es,
        
        /// <remarks/>
        nl,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public enum DeviceType {
        /// <remarks/>
        All,
        
        /// <remarks/>
        PcCard,
        
        /// <remarks/>
        Receiver,
        
        /// <remarks/>
        Cam,
        
        /// <remarks/>
        Player,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public enum FunctionType {
        /// <remarks/>
        Info,
        
        /// <remarks/>
        Handling,
        
        /// <remarks/>
        Update,
        
        /// <remarks/>
        Support,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public enum SearchOperatorType {
        /// <remarks/>
        And,
        
        /// <remarks/>
        Or,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public enum ReportFormat {
        /// <remarks/>
        Text,
        
        /// <remarks/>
        Html,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public enum ReportTo {
        /// <remarks/>
        Support,
        
        /// <remarks/>
        Sales,
        
        /// <remarks/>
        Development,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void GetLicenceCompletedEventHandler(object sender, GetLicenceCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void SelectLicenceCompletedEventHandler(object sender, SelectLicenceCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void SelectReceiverCompletedEventHandler(object sender, SelectReceiverCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void RequestCustomerPasswordCompletedEventHandler(object sender, RequestCustomerPasswordCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void GetReceiverListCompletedEventHandler(object sender, GetReceiverListCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void GetDeviceListCompletedEventHandler(object sender, GetDeviceListCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void GetFtpSettingsCompletedEventHandler(object sender, GetFtpSettingsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void GetOemInfoCompletedEventHandler(object sender, GetOemInfoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void GetSupportVideoCompletedEventHandler(object sender, GetSupportVideoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void GetUpdateInfoCompletedEventHandler(object sender, GetUpdateInfoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void SendReportCompletedEventHandler(object sender, SendReportCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void SendUserDevicesCompletedEventHandler(object sender, SendUserDevicesCompletedEventArgs e);
}
