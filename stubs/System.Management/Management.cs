// Stand-in for WMI's System.Management, whose Mono build throws NotImplementedException.
// It holds only what Program calls: the instances of Win32_OperatingSystem and their Caption,
// read from the running system (/etc/os-release, else the runtime's OS version string).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        internal ManagementObject(string name, object value)
        {
            properties[name] = value;
        }

        public object this[string propertyName]
        {
            // An unknown property name throws KeyNotFoundException in this stub, where WMI throws
            // ManagementException.
            get { return properties[propertyName]; }
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> instances;

        internal ManagementObjectCollection(List<ManagementObject> instances)
        {
            this.instances = instances;
        }

        public IEnumerator GetEnumerator()
        {
            return instances.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementClass : IDisposable
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> instances = new List<ManagementObject>();
            // Any other class name gives an empty collection here, unlike WMI, which throws
            // ManagementException for an invalid class once the result is enumerated.
            if (className == "Win32_OperatingSystem")
            {
                instances.Add(new ManagementObject("Caption", OperatingSystemCaption()));
            }
            return new ManagementObjectCollection(instances);
        }

        private static string OperatingSystemCaption()
        {
            const string osRelease = "/etc/os-release";
            if (File.Exists(osRelease))
            {
                foreach (string line in File.ReadAllLines(osRelease))
                {
                    if (line.StartsWith("PRETTY_NAME="))
                    {
                        return line.Substring("PRETTY_NAME=".Length).Trim('"');
                    }
                }
            }
            return Environment.OSVersion.VersionString;
        }

        public void Dispose()
        {
        }
    }
}
