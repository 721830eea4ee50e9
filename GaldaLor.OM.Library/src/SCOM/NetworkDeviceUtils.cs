/*
 * Network device helpers: one returns the remotely managed device on a management server whose IP
 * address matches the given one, and throws NetworkDeviceNotFoundException when none does. The
 * other tells whether a device's system OID is one of two fixed values.
 */
using System;
using System.Net;
using Microsoft.EnterpriseManagement.Administration;
using System.Collections.ObjectModel;


namespace GaldaLor.OM.Library.SCOM
{
    public static class NetworkDeviceUtils
    {
        public static Microsoft.EnterpriseManagement.Administration.RemotelyManagedDevice GetNetworkDeviceInMangementServer(IPAddress ipAddress, ManagementServer mgtServer)
        {
            ReadOnlyCollection<RemotelyManagedDevice> remoteDevices = ((ComputerHealthService)mgtServer).GetRemotelyManagedDevices();

            foreach (RemotelyManagedDevice remoteDevice in remoteDevices)
            {
                // Compares the device's IPAddress with the string form of the given address, so
                // both must use the same notation.
                if (remoteDevice.IPAddress.Equals(ipAddress.ToString()))
                {
                    return remoteDevice;
                }
            }
            throw new CustomExceptions.NetworkDeviceNotFoundException(
                 String.Format(Properties.Resources.NetworkDeviceNotFound, ipAddress.ToString(), ((ComputerHealthService)mgtServer).Name)
               );
        }

        public static bool isNetworkDeviceGaldaLorSupported(GaldaLor.OM.Library.Generated.NetworkDevice.MicrosoftSystemCenterNetworkDevice device)
        {
            // Exact, case-sensitive string comparison; a null MC_SystemOID throws a
            // NullReferenceException.
            if (device.MC_SystemOID.Equals("1.3.6.1.4.1.789.2.1") ||
               device.MC_SystemOID.Equals("1.3.6.1.4.1.789.2.3"))
            {
                return true;
            }
            return false;

        }


    }
}
