// STAND-IN for the framework's System.Management (WMI). Mono's System.Management throws
// NotImplementedException, so GalreNor references this assembly instead. It has only the members
// the program calls: ManagementObjectSearcher(string query), Get() -> ManagementObjectCollection of
// ManagementObject, and ManagementObject's string indexer. It parses a WQL "SELECT <props> FROM
// <class>" query and answers the one class the program asks for, from this machine:
//   Win32_ComputerSystemProduct.UUID = this machine's id (/etc/machine-id, else
//   /var/lib/dbus/machine-id, else the host name), written as a UUID when it is 32 hex digits.
// Any other class yields an empty collection; a property not selected or not known is refused.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString ?? throw new ArgumentNullException(nameof(queryString));
        }

        public ManagementObjectCollection Get()
        {
            Match m = Regex.Match(query, @"^\s*SELECT\s+(?<props>.+?)\s+FROM\s+(?<cls>\w+)(\s+WHERE\s+.*)?\s*$",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success)
                throw new ArgumentException("Invalid query: " + query);
            string className = m.Groups["cls"].Value;
            var selected = new List<string>();
            foreach (string p in m.Groups["props"].Value.Split(','))
                selected.Add(p.Trim());

            var objects = new List<ManagementObject>();
            if (string.Equals(className, "Win32_ComputerSystemProduct", StringComparison.OrdinalIgnoreCase))
            {
                var known = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
                {
                    { "UUID", MachineId() },
                };
                objects.Add(new ManagementObject(Pick(known, selected)));
            }
            return new ManagementObjectCollection(objects);
        }

        private static Dictionary<string, object> Pick(Dictionary<string, object> known, List<string> selected)
        {
            if (selected.Count == 1 && selected[0] == "*")
                return known;
            var props = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (string name in selected)
            {
                if (known.TryGetValue(name, out object value))
                    props[name] = value;
            }
            return props;
        }

        private static string MachineId()
        {
            foreach (string file in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
            {
                try
                {
                    string id = File.ReadAllText(file).Trim();
                    if (id.Length > 0)
                        return Regex.IsMatch(id, "^[0-9a-fA-F]{32}$") ? new Guid(id).ToString().ToUpperInvariant() : id;
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
            return Environment.MachineName;
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator() => objects.GetEnumerator();
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            get
            {
                if (propertyName != null && properties.TryGetValue(propertyName, out object value))
                    return value;
                throw new ArgumentException("Not found: property \"" + propertyName + "\".", nameof(propertyName));
            }
        }
    }
}
