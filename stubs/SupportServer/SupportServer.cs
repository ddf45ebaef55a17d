// Stand-in for the support web service (SupportV04, SOAP RPC/encoded under urn:Support) that the
// program's proxy calls. It listens on 127.0.0.1 with HttpListener, answers GetDeviceList with the
// contents of a device data file (a DataSet XML with schema), always refuses the licence operations
// (GetLicence, SelectLicence) and answers every other operation with a SOAP fault.
// Start: mono SupportServer.exe <port> [device data file] [answer code]
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace SupportServer
{
    public class SupportServer
    {
        const string Head = "<?xml version=\"1.0\" encoding=\"utf-8\"?><SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:SOAP-ENC=\"http://schemas.xmlsoap.org/soap/encoding/\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:ns1=\"urn:Support\" SOAP-ENV:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"><SOAP-ENV:Body>";
        const string Tail = "</SOAP-ENV:Body></SOAP-ENV:Envelope>";
        const int Refused = 403;

        readonly HttpListener listener = new HttpListener();
        public readonly string Url;
        public readonly string DeviceFile;
        // Code of the service's answers to GetDeviceList (0: the list; the service's other states: 100, 200, 201, 998, ...)
        public int Code;

        public SupportServer(int port, string deviceFile, int code = 0)
        {
            Url = "http://127.0.0.1:" + port + "/support/v04/Support.php";
            DeviceFile = deviceFile;
            Code = code;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Run) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Run()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            int status = 200;
            string body;
            try
            {
                XmlDocument request = new XmlDocument();
                request.Load(context.Request.InputStream);
                XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
                ns.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");
                XmlElement call = (XmlElement)request.SelectSingleNode("/s:Envelope/s:Body/*", ns);
                string operation = call.LocalName;
                switch (operation)
                {
                    case "GetDeviceList":
                        body = QueryResponse(operation);
                        break;
                    case "GetLicence":
                        body = "<ns1:GetLicenceResponse><Response xsi:type=\"SOAP-ENC:Array\" SOAP-ENC:arrayType=\"ns1:LicenceResponse[1]\"><item>"
                            + ResponseInfo("Response", Refused, "No licence is given by this service.") + "</item></Response></ns1:GetLicenceResponse>";
                        break;
                    case "SelectLicence":
                        body = "<ns1:SelectLicenceResponse>" + ResponseInfo("Response", Refused, "No licence is given by this service.") + "</ns1:SelectLicenceResponse>";
                        break;
                    default:
                        throw new NotSupportedException("The operation " + operation + " is not offered by this service.");
                }
            }
            catch (Exception e)
            {
                status = 500;
                body = "<SOAP-ENV:Fault><faultcode>SOAP-ENV:Server</faultcode><faultstring>" + SecurityElement.Escape(e.Message) + "</faultstring><detail /></SOAP-ENV:Fault>";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(Head + body + Tail);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        // The device list: the device data file, or code 100 when there is none
        string QueryResponse(string operation)
        {
            string xml = "";
            int code = Code;
            string message = "OK";
            if (code == 0 && File.Exists(DeviceFile)) xml = File.ReadAllText(DeviceFile);
            else if (code == 0) { code = 100; message = "No data in table"; }
            else message = "Service answer " + code;
            return "<ns1:" + operation + "Response><Response>" + ResponseInfo("Response", code, message)
                + "<Xml xsi:type=\"xsd:string\">" + SecurityElement.Escape(xml) + "</Xml></Response></ns1:" + operation + "Response>";
        }

        static string ResponseInfo(string name, int code, string message)
        {
            string text = SecurityElement.Escape(message);
            return "<" + name + "><Code xsi:type=\"xsd:int\">" + code + "</Code><Text xsi:type=\"xsd:string\">" + text
                + "</Text><Lang xsi:type=\"xsd:string\">en</Lang><Message xsi:type=\"xsd:string\">" + text + "</Message>"
                + "<Languages xsi:type=\"SOAP-ENC:Array\" SOAP-ENC:arrayType=\"xsd:string[1]\"><item xsi:type=\"xsd:string\">en</item></Languages>"
                + "<Messages xsi:type=\"SOAP-ENC:Array\" SOAP-ENC:arrayType=\"xsd:string[1]\"><item xsi:type=\"xsd:string\">" + text + "</item></Messages></" + name + ">";
        }

        public static void Main(string[] args)
        {
            string file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.xml");
            SupportServer server = new SupportServer(int.Parse(args[0]), file, args.Length > 2 ? int.Parse(args[2]) : 0);
            server.Start();
            Console.WriteLine("Support service stand-in at " + server.Url + " (device data " + file + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
