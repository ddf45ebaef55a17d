using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using TORBENIX.Basics;

namespace TORBENIX.Services {
    /// <summary>
    /// Static cache of device data, loaded on first access from the local XML file or, if that is
    /// missing, from the service.
    /// </summary>
    public class DeviceInfoService {

        #region Class Device

        public class Device {
            public enum eCategory { PcCard = 0, Receiver = 1, Cam = 3, Player = 4 }
            public enum eResolution { SD = 0, HD = 1 }

            public string Name;
            public int ID;
            public string Options;
            public string InstructionLink;
            public bool CreateSubDir;
            public bool RenameFile;
            public string FileExtension;

            public int HandlingId;
            public eCategory Category;
            public eResolution Resolution;
            public string DeviceInfoLink;
            TORBENIX.Basics.DeviceHandling _deviceHandling;

            public TORBENIX.Basics.DeviceHandling DeviceHandling {
                get {
                    // When nothing was set, every read returns a new DeviceHandling that is not
                    // stored, so changes to it are lost.
                    if (_deviceHandling == null) return new TORBENIX.Basics.DeviceHandling();
                    return _deviceHandling;
                }
                set {
                    _deviceHandling = value;
                }
            }

            public Device(string name, int id) {
                this.Name = name;
                this.ID = id;
            }

            public override string ToString() {
                return this.Name;
            }

        }

        #endregion

        //The dictionary, containing all Device instances gotten from the service
        private static Dictionary<int, Device> _devices;

        //The DataTable, containing ALL devices
        private static DataTable _devicesTable;

        //The DataTable, containing the manufacturer
        private static DataTable _manufacturerTable;

        //The DataTable, containing the different device handling entries
        private static DataTable _handlingTable;

        //Object, used for thread safety
        private static object _sync = new object();

        #region Properties

        ///<summary>
        ///Exposes the dictionary
        ///</summary>
        public static Dictionary<int, Device> Devices {
            set {
                _devices = value;
            }
            get {
                if (_devices == null) LoadDeviceData();
                return DeviceInfoService._devices;
            }
        }

        #endregion

        //Gets the data for saving
        protected static DataTable GetSaveDataTable(DataSet d, string tableName) {
            // The table in the DataSet is replaced by a copy under the same name, and that copy is
            // returned. A missing table name makes this throw.
            DataTable table = d.Tables[tableName].Copy();
            table.TableName = tableName;
            d.Tables.Remove(tableName);
            d.Tables.Add(table);
            return table;
        }

        //Gets the filename of the local caching file for device data
        internal static string LocalDeviceListFileName {
            get {
                // Uses the helper's data directory when a helper exists, otherwise the startup
                // path.
                return TORBENIX.Basics.FileHandling.CombinePaths((TORBENIX.Basics.Help.Helper == null ? Application.StartupPath : TORBENIX.Basics.Help.Helper.DataDirectory), "Funk_devices.xml");
            }
        }

        //Writes the overall receiver ini xml into a file
        protected static void StoreLocalDeviceData(string xml) {
            // false overwrites any earlier cache file instead of appending.
            using (TextWriter writer = new StreamWriter(LocalDeviceListFileName, false)) {
                writer.Write(xml);
                writer.Flush();
                writer.Close();
            }
        }


        ///<summary>
        ///Loads the device data from the local cache or, if missing, from the service
        ///</summary>
        public static void LoadDeviceData() {
            // A present cache file is always used as it is. The service is only asked when the
            // file is missing or cannot be read.
            string rawData = LoadLocalDeviceData();
            if (rawData == null) {
                UpdateDeviceData();
            }
            else {
                ParseDeviceData(rawData);
            }

        }


        //Load the local devices from a XML file and return its contents
        protected static string LoadLocalDeviceData() {
            // Any read error is treated like a missing file.
            try {
                if (File.Exists(LocalDeviceListFileName) == true) {
                    using (TextReader reader = new StreamReader(LocalDeviceListFileName)) {
                        string result = reader.ReadToEnd();
                        reader.Close();
                        return result;
                    }
                }
                else {
                    return null;
                }
            }
            catch {
                return null;
            }
        }



        //Parses data from a string
        protected static void ParseDeviceData(string xml) {

            //Fresh memory
            _devices = new Dictionary<int, Device>();

            // _devices was already replaced above. On any failure below, the catch keeps the rows
            // added so far, and tables not yet assigned stay null or keep their previous value. A
            // wrong column type or a duplicate Id ends parsing at that row.
            try {

                //Reading in the dataset itself
                DataSet dataSet = new DataSet();
                TextReader sr = new StringReader(xml);
                dataSet.ReadXml(sr);

                //Selecting the correct table 
                _devicesTable = DeviceInfoService.GetSaveDataTable(dataSet, "Devices");
                _manufacturerTable = DeviceInfoService.GetSaveDataTable(dataSet, "DeviceManufacturer");
                _handlingTable = DeviceInfoService.GetSaveDataTable(dataSet, "DeviceHandling");

                foreach (DataRow deviceRow in _devicesTable.Rows) {

                    Device device = new Device(deviceRow["Name"].ToString(), (int)deviceRow["Id"]);
                    device.HandlingId = (int)deviceRow["HandlingId"];
                    device.Category = (Device.eCategory)deviceRow["Category"];
                    device.Options = deviceRow["Options"].ToString();
                    device.DeviceInfoLink = deviceRow["DeviceInfoLink"].ToString();
                    device.Resolution = (Device.eResolution)deviceRow["Resolution"];
                    device.CreateSubDir = (bool)deviceRow["CreateSubDir"];
                    device.RenameFile = (bool)deviceRow["RenameFile"];
                    // A database null extension becomes an empty string.
                    device.FileExtension = deviceRow["FileExtension"] == DBNull.Value ? "" : (string)deviceRow["FileExtension"];
                    _devices.Add(device.ID, device);

                }

            }
            catch {
            }

        }



        //Updates the device data from the service (includes caching)
        public static void UpdateDeviceData() {
            //Making this thread safe
            Monitor.Enter(_sync);
            // Serializes concurrent updates. The finally releases the lock also on the early
            // return and on exceptions.
            try {

                //Loading the data from the server
                SupportService s = ServicesHelper.GetService<SupportService>();

                //Optional override of the web service url
                if (TORBENIX.Basics.Help.Helper != null) {
                    // The first line of this optional file replaces the service URL.
                    if (File.Exists(System.IO.Path.Combine(TORBENIX.Basics.Help.Helper.ProgramDirectory, "WebserviceUrl_Devicelist.txt")) == true) {
                        StreamReader urlReader = File.OpenText(System.IO.Path.Combine(TORBENIX.Basics.Help.Helper.ProgramDirectory, "WebserviceUrl_Devicelist.txt"));
                        s.Url = urlReader.ReadLine();
                        urlReader.Close();
                    }
                }

                TORBENIX.Services.MediaInfoV04.QueryResponse r = TORBENIX.Basics.MetaDataService.GetDeviceList(s);

                // A rejected answer leaves both the cache file and the current data untouched.
                if (ServicesHelper.CheckResponseInfo(r.ResponseInfo) == false) {
                    return;
                }

                //Caching the data
                StoreLocalDeviceData(r.Response);

                // The cache is written before parsing, so an answer that fails to parse is still
                // read from the file on the next load.
                ParseDeviceData(r.Response);

            }
            finally {
                //Last but not least... release our lock so other threads can run, also when the update failed...
                Monitor.Exit(_sync);
            }

        }

        //Direct access to the DataTables
        public static DataTable DevicesTable {
            get {
                // A null table starts a load on every access, so each access retries after a
                // failed parse.
                if (_devicesTable == null) LoadDeviceData();
                return _devicesTable;
            }
        }
        public static DataTable ManufacturerTable {
            get {
                if (_manufacturerTable == null) LoadDeviceData();
                return _manufacturerTable;
            }
        }
        public static DataTable HandlingTable {
            get {
                if (_handlingTable == null) LoadDeviceData();
                return _handlingTable;
            }
        }

    }
}
