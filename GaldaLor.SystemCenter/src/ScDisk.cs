using System;
using System.Runtime.Serialization;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Base class for PowerShell accessible LUN class
    /// </summary>
    [Serializable]
    [DataContract]
    public class ScPSLun
    {
        /// <summary>
        /// Only this reference is serialized. Every property below is read-only and computed from
        /// it on each read.
        /// </summary>
        [DataMember]
        protected ScLun m_scLun ;

        /// <summary>
        /// Constructor for PowerShell LUN
        /// </summary>
        /// <param name="lun">LUN object</param>
        public ScPSLun(ScLun lun)
        {
            m_scLun = lun ;
        }

        /// <summary>
        /// String conversion operator overload.
        /// </summary>
        /// <returns>String representation of ScPSLUN.</returns>
        public override string ToString()
        {
            // Overrides object.ToString, so a call through object or string formatting of the
            // instance gives this text too.
            string strOut;
            // Conversion to string
            strOut = string.Format ("VolumeGUID = {0}\nHost = {1}\nLunPath = {2}\nLunSize = {3}\nMountPoint = {4}",
                                     VolumeGUID,
                                     Host,
                                     LunPath,
                                     LunSize.ToString(),
                                     MountPoint);
            return strOut;
        }

        /// <summary>
        /// LUN Volume GUID
        /// </summary>
        public string VolumeGUID
        {
            get
            {
                string strVolGUID = m_scLun.VolumeGUID ;
                // Null and empty both come back as an empty string, so callers never see null from
                // this property.
                if (string.IsNullOrEmpty(strVolGUID))
                    return string.Empty;

                return strVolGUID ;
            }
        }

        /// <summary>
        /// IP address of Host server
        /// </summary>
        public string Host
        {
            get
            {
                return m_scLun.Host ;
            }
        }

        /// <summary>
        /// Path to LUN. It could be the volume path or remote file share path
        /// </summary>
        public string LunPath
        {
            get
            {
                string strLunPath = string.Empty ;
                // This is the only property that checks m_scLun for null. With no LUN it yields an
                // empty string.
                if ( m_scLun != null )
                    strLunPath = m_scLun.GetLunPath() ;

                if ( string.IsNullOrEmpty(strLunPath))
                    return string.Empty ;

                return strLunPath ;
            }
        }

        /// <summary>
        /// LUN size 
        /// </summary>
        public string LunSize
        {
            get
            {
                string strSize = string.Empty ;
                // A size of zero is shown as an empty string rather than "0"; a size of 1024 is
                // shown as "1024".
                if ( m_scLun.LunSize != 0)
                    strSize = string.Format("{0}",m_scLun.LunSize) ;

                if ( string.IsNullOrEmpty(strSize))
                    return string.Empty ;

                return strSize ;
            }
        }

        /// <summary>
        /// LUN mount point
        /// </summary>
        public string MountPoint
        {
            get
            {
                string strVolMountPoint = m_scLun.MountPoint ;
                if (string.IsNullOrEmpty(strVolMountPoint))
                    return string.Empty;

                return strVolMountPoint ;
            }
        }
    }

    /// <summary>
    /// Disk level data model
    /// </summary>
    [Serializable]
    [DataContract]
    public class ScDisk : ScObject
    {
        // LUN 
        [DataMember]
        protected ScLun m_Lun;
        // SCSI address of disk 
        [DataMember]
        protected SCSIAddress m_SCSIAddress;
        // Storage consumed/virtual size for VHD
        [DataMember]
        protected ScLunSize m_LunSize ;

        //Storage volume GUID e.g.{310abb90-1103-11e0-9e7e-6c626d7a6c68}
        [DataMember]
        protected string m_strVolumeGUID = string.Empty;
        // Drive/Mount point containing Disk/Host System
        [DataMember]
        protected string m_strMountPoint = string.Empty;
        // deviceId attribute for storage device
        [DataMember]
        protected string m_strDeviceID = string.Empty;

        // Serial number attribute for storage device, This is usefull to 
        // retrieve the sub LUN from the actual backup set
        [DataMember]
        protected string m_strDiskSerialNumber = string.Empty;

        /// <summary>
        /// Public constructor
        /// </summary>
        public ScDisk()
        {
            // DataContractSerializer does not run constructors or field initializers. A received
            // ScDisk takes Type from the wire, and string members that were not sent stay null
            // instead of string.Empty.
            Type = ApplicationTypeConstants.WindowsDisk;
        }

        /// <summary>
        /// String conversion operator overload.
        /// </summary>
        /// <returns>String representation of ScDisk.</returns>
        public override string ToString()
        {
            // Overrides object.ToString in the same way as ScPSLun. An unset SCSI address is shown
            // as an empty string.
            string strOut;
            // Conversion to string
            strOut = string.Format("Mount point = {0}\nDeviceID = {1}\nVolume GUID ={2}" +
                                    "Serial Number={3}SCSI Address ={4}",
                                    MountPoint,
                                    DeviceID,
                                    VolumeGUID,
                                    DiskSerialNumber,
                                    SCSI != null ? SCSI.ToString() : string.Empty);
            return strOut;
        }

        /// <summary>
        /// Device Id for disk
        /// </summary>
        public string DeviceID
        {
            get
            {
                return m_strDeviceID;
            }
            set
            {
                m_strDeviceID = value;
            }
        }

        /// <summary>
        /// Returns GaldaLor LUN size
        /// </summary>
        public ScLunSize LunSize
        {
            get
            {
                return m_LunSize;
            }
            set
            {
                m_LunSize = value;
            }
        }

        /// <summary>
        /// Windows Volume GUID
        /// </summary>
        public string VolumeGUID
        {
            get
            {
                return m_strVolumeGUID;
            }
            set
            {
                m_strVolumeGUID = value;
            }
        }

        /// <summary>
        /// Sc LUN 
        /// </summary>
        public ScLun Lun
        {
            get
            {
                return m_Lun;
            }
            set
            {
                m_Lun = value;
            }
        }

        /// <summary>
        /// Drive/Mount point containing Disk/Host System
        /// </summary>
        public string MountPoint
        {
            get
            {
                return m_strMountPoint;
            }
            set
            {
                m_strMountPoint = value;
            }
        }

        /// <summary>
        /// LUN SCSI address
        /// </summary>
        public SCSIAddress SCSI
        {
            get
            {
                return m_SCSIAddress;
            }
            set
            {
                m_SCSIAddress = value;
            }
        }

        /// <summary>
        /// LUN serial number
        /// </summary>
        public string DiskSerialNumber
        {
            get
            {
                return m_strDiskSerialNumber;
            }
            set
            {
                m_strDiskSerialNumber = value;
            }
        }
    }
}
