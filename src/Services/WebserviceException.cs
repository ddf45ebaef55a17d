using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TORBENIX.Services {
    //Exceptions
    public class WebserviceException : System.Exception {
    }
}
