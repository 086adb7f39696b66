// Stand-in for System.Management (WMI), which Mono lacks: a query returns the objects of the WMI
// class it names. Win32_BaseBoard is one object whose SerialNumber is read from
// /sys/class/dmi/id/board_serial (empty when unreadable); any other class gives no objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementBaseObject
    {
        internal readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName]
        {
            // A property name the object lacks throws KeyNotFoundException in this stub, where
            // System.Management throws a ManagementException.
            get { return properties[propertyName]; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementObjectCollection : IEnumerable
    {
        internal readonly List<ManagementObject> objects = new List<ManagementObject>();

        public int Count { get { return objects.Count; } }

        public IEnumerator GetEnumerator() { return objects.GetEnumerator(); }
    }

    public class ManagementObjectSearcher
    {
        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        public ManagementObjectCollection Get()
        {
            ManagementObjectCollection result = new ManagementObjectCollection();
            Match match = Regex.Match(queryString, @"\bfrom\s+(\w+)", RegexOptions.IgnoreCase);
            if (match.Success && match.Groups[1].Value.Equals("Win32_BaseBoard", StringComparison.OrdinalIgnoreCase))
            {
                string serial = "";
                try { serial = File.ReadAllText("/sys/class/dmi/id/board_serial").Trim(); }
                catch { }
                ManagementObject board = new ManagementObject();
                board.properties["SerialNumber"] = serial;
                result.objects.Add(board);
            }
            return result;
        }
    }
}
