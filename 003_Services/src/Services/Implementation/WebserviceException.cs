using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using TORBENIX.Languages;

namespace TORBENIX.Services {
    //Exceptions
    public class WebserviceException : System.Exception {
    }
}
