/*
 * Holds what is known about one local disk: its WMI DeviceId and Index, the LUN details copied
 * from a LunInfo, and the volume and drive paths it is mounted at. The constructor copies the
 * LunInfo fields and calls SetVolumeInfo, which resolves the paths with two WMI queries and the
 * shared DeviceControl. Any failure there leaves VolumePath and DrivePath null instead of
 * throwing.
 */
using System;
using System.Linq;
using System.Runtime.ConstrainedExecution;
using System.Text;
using System.Management;
using GaldaLorDeviceControlLibrary;


namespace GaldaLor.OM.Server.Discovery
{
    public class FilerInfo
    {
        /// <summary>
        /// One DeviceControl is shared by every instance, and SetVolumeInfo uses it to map a disk
        /// index to a volume path.
        /// </summary>
        public static DeviceControl control = new DeviceControl();

        public String Id { set; get; }
        public string Index { set; get; }
        public string FilerName { set; get; }
        public string Path { set; get; }
        public string IGroup { set; get; }
        public string Volume { set; get; }
        public string IpAddress { set; get; }
        public string DrivePath { set; get; }
        public string VolumePath { set; get; }


        /// <summary>
        /// One-line summary for debug logs; Index and IGroup are not included.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("FilerInfo");
            sb.Append(";address=").Append(IpAddress);
            sb.Append(";name=").Append(FilerName);
            sb.Append(";path=").Append(Path);
            sb.Append(";volume=").Append(Volume);
            sb.Append(";id=").Append(Id);
            sb.Append(";drivePath=").Append(DrivePath);
            sb.Append(";volumePath=").Append(VolumePath);
            return sb.ToString();
        }

        /// <summary>
        /// A null info leaves FilerName, Path, IGroup, Volume and IpAddress null. Index is stored
        /// as given and is not used to find the volume.
        /// </summary>
        public FilerInfo(String id,String index, LunInfo info)
        {
            Id = id;
            Index = index;
            SetVolumeInfo(id);

            if (info != null)
            {
                FilerName = info.FilerName;
                Path = info.LunPath;
                IGroup = info.IGroupName;
                Volume = info.Volume;
                IpAddress = info.IpAddress;
            }
        }


        /// <summary>
        /// Looks up the disk's numeric Index again by DeviceId and asks control for the volume path
        /// of that index. It stores that path with a trailing backslash as VolumePath, then looks
        /// up the volume's Name and stores it as DrivePath.
        /// </summary>
        private void SetVolumeInfo(string id)
        {

            // Backslashes and quotes are escaped for the WQL string literal, so \\.\PHYSICALDRIVE1
            // becomes \\\\.\\PHYSICALDRIVE1.
            String query = String.Format("Select Index from Win32_DiskDrive where DeviceId='{0}'",
                id.Replace("\\", "\\\\").Replace("'", "\\'"));

            string scope = @"\\.\root\cimv2";

            uint index = 0;

            try
            {
                ManagementObjectSearcher theIndexSearcher = new ManagementObjectSearcher(scope, query);
                ManagementObjectCollection theIndexCollection = theIndexSearcher.Get();

                ManagementObject theIndexResult = null;
                foreach (ManagementObject obj in theIndexCollection)
                {
                    theIndexResult = obj;
                }


                // With no match, theIndexResult stays null and this line throws, so the catch
                // returns with both paths unset. If several objects match, the last one is used.
                index = (uint)theIndexResult["Index"];

                theIndexSearcher.Dispose();
                theIndexSearcher = null;

                theIndexCollection.Dispose();
                theIndexCollection = null;

                theIndexResult.Dispose();
                theIndexResult = null;

            }
            catch
            {
                return;
            }


            // An empty or null result leaves both paths unset.
            string volumePath = control.GetVolumePath(index);

            try
            {

                if (!String.IsNullOrEmpty(volumePath))
                {
                    // The trailing backslash is part of the Win32_Volume DeviceId being queried
                    // and of the prefix that getFilerInfoForPath matches.
                    VolumePath = volumePath + "\\";

                    string query2 = String.Format("Select Name from Win32_Volume where DeviceId='{0}'",
                                      VolumePath.Replace("\\", "\\\\").Replace("'", "\\'"));

                    string scope2 = @"\\.\root\cimv2";

                    string drivePath = String.Empty;

                    try
                    {
                        ManagementObjectSearcher theIndexSearcher2 = new ManagementObjectSearcher(scope2, query2);
                        ManagementObjectCollection theIndexCollection2 = theIndexSearcher2.Get();

                        ManagementObject theIndexResult2= null;
                        foreach (ManagementObject obj in theIndexCollection2)
                        {
                            theIndexResult2 = obj;
                        }

                        // No matching volume makes this line throw; the empty catch keeps
                        // VolumePath and leaves DrivePath null.
                        DrivePath = (string)theIndexResult2["Name"];

                        theIndexSearcher2.Dispose();
                        theIndexSearcher2 = null;

                        theIndexCollection2.Dispose();
                        theIndexCollection2 = null;

                        theIndexResult2.Dispose();
                        theIndexResult2 = null;

                    }
                    catch
                    {
                        
                    }
                }
            }
            catch
            {
            }

        }



    }
}
