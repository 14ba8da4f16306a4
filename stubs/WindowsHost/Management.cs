// Stand-in for WMI (System.Management), which Mono does not implement. The Plug and Play devices are
// the lines "{ClassGuid} Name" of the text file that the environment variable PNP_ENTITIES_FILE names.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string scope, string queryString)
        {
            query = queryString;
        }

        /// <summary>The devices whose ClassGuid is the one in the query's WHERE ClassGuid="…".</summary>
        public ManagementObjectCollection Get()
        {
            var devices = new ManagementObjectCollection();
            string classGuid = Regex.Match(query, "ClassGuid=\"([^\"]*)\"").Groups[1].Value;
            string file = Environment.GetEnvironmentVariable("PNP_ENTITIES_FILE");
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return devices;
            foreach (string line in File.ReadAllLines(file))
            {
                int space = line.IndexOf(' ');
                if (space > 0 && string.Equals(line.Substring(0, space), classGuid, StringComparison.OrdinalIgnoreCase))
                    devices.Add(new ManagementObject(line.Substring(space + 1).Trim()));
            }
            return devices;
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>
    {
    }

    public class ManagementObject
    {
        private readonly string name;

        internal ManagementObject(string name)
        {
            this.name = name;
        }

        /// <summary>WMI property names are case-insensitive; a device here has only its Name.</summary>
        public object GetPropertyValue(string propertyName)
        {
            return string.Equals(propertyName, "Name", StringComparison.OrdinalIgnoreCase) ? name : null;
        }
    }
}
