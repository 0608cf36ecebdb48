using System;
using System.Collections.Generic;
using System.Management;

namespace NetAnalysis.Common
{
    /// <summary>
    /// The machine's network addresses, used as its id in the image requests.
    /// </summary>
    public class MacManage
    {
        /// <summary>
        /// The MAC addresses of the IP-enabled adapters, read through WMI. Empty (never null)
        /// when WMI has none or can't be asked.
        /// </summary>
        public static List<string> GetMacByWMI()
        {
            List<string> macs = new List<string>();
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT MACAddress FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = TRUE"))
                {
                    foreach (ManagementBaseObject mo in searcher.Get())
                    {
                        object mac = mo["MACAddress"];
                        if (null != mac && !string.IsNullOrEmpty(mac.ToString()))
                        {
                            macs.Add(mac.ToString());
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return macs;
        }
    }
}
