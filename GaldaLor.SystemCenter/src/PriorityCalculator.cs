/*
 * ScPSDisk wraps an ScDisk and exposes its fields as strings that are never null, turning a
 * missing value into String.Empty. SCDiscoveryEventGenerator builds a failure message, adding disk
 * details when a disk is given, and writes it to the application event log under the
 * DiscoveryService category as either a warning or an error.
 */
using SCHelper;
using System;
using System.Diagnostics;

namespace GaldaLor.SystemCenter
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class ScPSDisk
    {

        /// <summary>
        /// This wrapped disk is the only serialized member, and every property reads it at the
        /// moment of the get. The constructor stores the argument without checking it, so the
        /// getters dereference whatever was passed.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        protected ScDisk m_BackingDisk = null;

        public ScPSDisk(ScDisk disk)
        {
            m_BackingDisk = disk;
        }

        /// <summary>
        /// Joins mount point, device ID, volume GUID, serial number and SCSI address into one
        /// string, leaving out LunSize and LunPath. Each property already returns a non-null
        /// string, so the inner ToString call cannot see null.
        /// </summary>
        public string ToString()
        {
            String s = String.Format("Mount point = {0}\nDeviceID = {1}\nVolume GUID ={2}Serial Number={3}SCSI Address ={4}",  MountPoint, DeviceID, VolumeGUID, DiskSerialNumber, SCSIAddress.ToString());
            return s;
        }
        #region Properties
        /// <summary>
        /// The IsNullOrEmpty test maps a null DeviceID to String.Empty, so callers get either the
        /// real value or an empty string.
        /// </summary>
        public string DeviceID
        {
            get 
            {
                String deviceid = m_BackingDisk.DeviceID;
                if (String.IsNullOrEmpty(deviceid))
                {
                    return String.Empty;
                }
                return deviceid;
            }
        }

        /// <summary>
        /// Size is read only when the LunSize object is present. For example, a Size of 1024 gives
        /// "1024", and a missing LunSize gives String.Empty.
        /// </summary>
        public string LunSize
        {
            get
            {
                string lunsize = String.Empty;
                if (null != m_BackingDisk.LunSize)
                {
                    lunsize = m_BackingDisk.LunSize.Size.ToString();
                }

                if (String.IsNullOrEmpty(lunsize))
                {
                    return String.Empty;
                }
                return lunsize;
               
            }
        }

        public string VolumeGUID
        {
            get
            {
                String volguid = m_BackingDisk.VolumeGUID;
                if (String.IsNullOrEmpty(volguid))
                {
                    return String.Empty;
                }
                return volguid;
            }
        }

        /// <summary>
        /// The path comes from GetLunPath on the Lun, and is called only when a Lun is present.
        /// </summary>
        public string LunPath
        {
            get
            {
                String lunpath = String.Empty;
                if (null != m_BackingDisk.Lun)
                {
                    lunpath = m_BackingDisk.Lun.GetLunPath();
                }
                
                if (String.IsNullOrEmpty(lunpath))
                {
                    return String.Empty;
                }
                return lunpath;
            }
        }

        public string MountPoint
        {
            get
            {
                String mtpoint = m_BackingDisk.MountPoint;
                if (String.IsNullOrEmpty(mtpoint))
                {
                    return String.Empty;
                }
                return mtpoint;

            }
        }

        /// <summary>
        /// The address text comes from the SCSI object's own ToString, and is produced only when
        /// that object exists.
        /// </summary>
        public string SCSIAddress
        {
            get
            {
                String scsiaddr =  String.Empty;
                if (null != m_BackingDisk.SCSI)
                {
                    scsiaddr = m_BackingDisk.SCSI.ToString();
                }
                if (String.IsNullOrEmpty(scsiaddr))
                {
                    return String.Empty;
 
                }
                return scsiaddr;
                
            }
        }

        public string DiskSerialNumber
        {
            get
            {
                String diskserialnumber = m_BackingDisk.DiskSerialNumber;
                if (String.IsNullOrEmpty(diskserialnumber))
                {
                    return String.Empty;
                }
                return diskserialnumber;
                
            }
        }

        #endregion
   
    }


    public class SCDiscoveryEventGenerator
    {
        /// <summary>
        /// An empty or null methodName becomes "Discover Resource". The disk's own ToString is
        /// appended only when a disk is supplied; otherwise the message ends after the reason.
        /// </summary>
        public static void GenerateWarningEvent(ScDisk disk, string methodName, string message)
        {
            if (String.IsNullOrEmpty(methodName))
            {
                methodName = "Discover Resource";
            }
            String msg = String.Empty;
            if (null != disk)
            {
                msg = String.Format("{0} failed to execute, Reason: {1}\nDisk details: \n{2}", methodName, message, disk.ToString());

            }
            else
            {
                msg = String.Format("{0} failed to execute, Reason: {1}\n", methodName, message);
            }
            EventLogManager.ReportAppEvent(EventLogEntryType.Warning, (uint)EventCategory.DiscoveryService, (uint) SC_DISCOVERY_SERVICE_EVENT.SC_DISCOVERY_GENERIC_WARNING,
                msg);
        }

        /// <summary>
        /// This builds the same message as GenerateWarningEvent, but logs it with the Error entry
        /// type and the generic error event id.
        /// </summary>
        public static void GenerateErrorEvent(ScDisk disk, string methodName, string message)
        {
            if (String.IsNullOrEmpty(methodName))
            {
                methodName = "Discover Resource";
            }
            String msg = String.Empty;
            if (null != disk)
            {
                msg = String.Format("{0} failed to execute, Reason: {1}\nDisk details: \n{2}", methodName, message, disk.ToString());

            }
            else
            {
                msg = String.Format("{0} failed to execute, Reason: {1}\n", methodName, message);
            }
            EventLogManager.ReportAppEvent(EventLogEntryType.Error, (uint)EventCategory.DiscoveryService, (uint)SC_DISCOVERY_SERVICE_EVENT.SC_DISCOVERY_GENERIC_ERROR,
                msg);
        }
    }
}
