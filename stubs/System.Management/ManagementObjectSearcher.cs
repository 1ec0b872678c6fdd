// Stand-in for the WMI part of System.Management, which Mono does not implement. It answers
// "SELECT * FROM WIN32_SerialPort" from the WIN32_SERIALPORT environment variable: rows split by ';',
// each row "DeviceID|PNPDeviceID|Caption". Any other query answers no rows.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementBaseObject
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementBaseObject(string row)
        {
            string[] fields = row.Split('|');
            properties["DeviceID"] = fields[0];
            properties["PNPDeviceID"] = fields.Length > 1 ? fields[1] : "";
            properties["Caption"] = fields.Length > 2 ? fields[2] : "";
        }

        public object GetPropertyValue(string propertyName)
        {
            // A name that is not "DeviceID", "PNPDeviceID" or "Caption" throws
            // KeyNotFoundException here, where System.Management throws ManagementException.
            return properties[propertyName];
        }
    }

    /// <summary>
    /// This stub only enumerates, while the library's collection is also an ICollection with Count
    /// and is IDisposable.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable
    {
        readonly List<ManagementBaseObject> items;

        internal ManagementObjectCollection(List<ManagementBaseObject> items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            List<ManagementBaseObject> rows = new List<ManagementBaseObject>();
            string table = Environment.GetEnvironmentVariable("WIN32_SERIALPORT") ?? "";
            if (query.ToUpperInvariant().Contains("WIN32_SERIALPORT"))
            {
                foreach (string row in table.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    rows.Add(new ManagementBaseObject(row));
                }
            }
            return new ManagementObjectCollection(rows);
        }

        public void Dispose()
        {
        }
    }
}
