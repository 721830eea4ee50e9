// The product's share helper (Win32ShareWrapper): the local
// folder behind a share of a host, read from WMI Win32_Share (Windows).
using System.Management;

namespace GaldaLor.SystemCenter
{
    public class Win32ShareWrapper
    {
        private string m_strHost;

        public Win32ShareWrapper(string host)
        {
            m_strHost = host;
        }

        /// <summary>
        /// Local path of the share, e.g. "D:\Templates" for "Templates"; empty if there is none.
        /// </summary>
        public string GetSharePath(string shareName)
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(UtilityHelper.GetScope(m_strHost, @"root\cimv2"),
                new ObjectQuery("SELECT Path FROM Win32_Share WHERE Name = '" + shareName.Replace("'", "\\'") + "'")))
            {
                foreach (ManagementObject share in searcher.Get())
                    return share["Path"] as string;
            }
            return string.Empty;
        }
    }
}
