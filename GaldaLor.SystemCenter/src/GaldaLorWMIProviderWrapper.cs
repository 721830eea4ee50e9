// The product's LUN lookup for VHD files (GaldaLorWMIProviderWrapper), missing from the first
// commit: sets each VHD's LUNPath to the storage-system LUN under the drive that holds its
// file, through ScDiscoveryService (disks matched to LUNs by serial number).
using System;
using System.Collections.Generic;

namespace GaldaLor.SystemCenter
{
    public static class GaldaLorWMIProviderWrapper
    {
        public static void FillInLunInfo(List<ScVHD> listVHD)
        {
            Dictionary<string, List<ScObject>> disksByHost = new Dictionary<string, List<ScObject>>(StringComparer.OrdinalIgnoreCase);
            foreach (ScVHD vhd in listVHD)
            {
                string host = vhd.Host ?? string.Empty;
                List<ScObject> disks;
                if (!disksByHost.TryGetValue(host, out disks))
                {
                    ScDiscoverResourceRequest request = new ScDiscoverResourceRequest();
                    request.TargetHost = new ScHost(host);
                    disks = new ScDiscoveryService().DiscoverResources(request).ResourceList;
                    disksByHost[host] = disks;
                }
                foreach (ScDisk disk in disks)
                {
                    if (!string.IsNullOrEmpty(disk.MountPoint) && disk.Lun != null
                        && vhd.VHDPath.StartsWith(disk.MountPoint, StringComparison.OrdinalIgnoreCase))
                    {
                        vhd.LUNPath = new ScLunPath(disk.Lun.GetLunPath());
                        break;
                    }
                }
            }
        }
    }
}
