// Stand-in for the licence library HxEasyLicense, outside code that can't be had here. It has only
// what HxCommonLib calls. There is no licence key here, so ValidateLicense always refuses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace License
{
    public enum LicenseType
    {
        None,         //无授权
        Trial,        //试用
        Dog,          //dog
        Key,          //key
        OutDev,       //out dev
        DogAndOutKey  //dog & out key
    }
}

namespace HxEasyLicense.Lib
{
    public static class HardwareInfo
    {
        public static string GetHardwareString()
        {
            return Environment.MachineName + "-" + Environment.OSVersion.VersionString;
        }
    }

    public static class SoftRegistorInfo
    {
        private static string LicenseFile { get { return Path.Combine(Environment.CurrentDirectory, "HxLicense.lic"); } }
        private static string CountFile { get { return Path.Combine(Environment.CurrentDirectory, "HxLicense.cnt"); } }

        /// <summary>
        /// HxLicense.lic is XML: the root's attributes type and expiration, and a child element for
        /// each business entry.
        /// </summary>
        public static bool ReadLicense(ref License.LicenseType licType, ref IDictionary<string, string> bizInfo, ref DateTime dtExpire)
        {
            try
            {
                XElement root = XDocument.Load(LicenseFile).Root;
                licType = (License.LicenseType)Enum.Parse(typeof(License.LicenseType), (string)root.Attribute("type"));
                dtExpire = DateTime.Parse((string)root.Attribute("expiration"));
                bizInfo = new Dictionary<string, string>();
                foreach (XElement item in root.Elements())
                    bizInfo[item.Name.LocalName] = item.Value;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static int GetSoftUsedCounts()
        {
            int nCount;
            return File.Exists(CountFile) && int.TryParse(File.ReadAllText(CountFile), out nCount) ? nCount : 0;
        }

        public static int UpdateSoftUsedCounts()
        {
            int nCount = GetSoftUsedCounts() + 1;
            File.WriteAllText(CountFile, nCount.ToString());
            return nCount;
        }

        public static bool ValidateLicense(string strDevUUID)
        {
            return false;
        }
    }
}
