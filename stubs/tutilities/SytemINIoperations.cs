// Stand-in for the suite's outside utility library tutilities: reads the system INI, System.ini in the working folder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.Ini;

namespace tutilities
{
    public class DeviceSectionTemplate
    {
        public string DeviceID { get; set; }
        public string MemSpace { get; set; }
        public string Bus { get; set; }
        public string Device { get; set; }
        public string Function { get; set; }
    }

    public static class SytemINIoperations
    {
        public static List<DeviceSectionTemplate> GetDevices()
        {
            return Sections().Select(section => section.Get<DeviceSectionTemplate>()).ToList();
        }

        public static ulong GetBarAsUlong(string deviceID, int bar)
        {
            IConfigurationSection device = Sections().First(section => section["DeviceID"] == deviceID);
            return ulong.Parse(device["BAR" + bar], NumberStyles.HexNumber);
        }

        // One section a device, in file order.
        private static IEnumerable<IConfigurationSection> Sections()
        {
            IDictionary<string, string> keys;
            using (Stream ini = File.OpenRead("System.ini"))
                keys = IniStreamConfigurationProvider.Read(ini);
            IConfiguration config = new ConfigurationBuilder().AddInMemoryCollection(keys).Build();
            return keys.Keys.Select(key => key.Split(':')[0]).Distinct().Select(config.GetSection);
        }
    }
}
