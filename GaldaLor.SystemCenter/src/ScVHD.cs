/*
 * Describes one virtual hard disk: its file path, bus and LUN numbers, size, disk type, bus type
 * and an optional ScLunPath. It extends ScObject, whose name, type and host fields it sets or
 * copies, and it is marked for both binary and data contract serialization. Helper methods map the
 * bus type to VHDBusTypeInfo, test whether a named LUN path is attached, and produce a
 * field-by-field copy.
 */
using System;
using System.Runtime.Serialization;
using Microsoft.VirtualManager.Remoting;
using Microsoft.Hosting.VirtualMachineManagement.DataContracts;

namespace GaldaLor.SystemCenter
{
	[Serializable]
	[DataContract]
	public class ScVHD : ScObject
	{
        [DataMember]
        protected string m_strVHDPath = String.Empty;
        [DataMember]
        protected byte m_BusId;
        [DataMember]
        protected byte m_LUNId;
        [DataMember]
        protected ScLunPath m_LUNPath;
        [DataMember]
        protected VHDBusType m_VHDBusType;
        [DataMember]
        protected Int64 m_lVHDSize;
        [DataMember]
        protected VHDType m_VHDType;

        /// <summary>
        /// Sets the inherited name and type to empty strings; the path starts empty and the LUN
        /// path starts null.
        /// </summary>
        public ScVHD()
        {
            this.m_strName = String.Empty;
            this.m_strType = String.Empty;
        }

        public ScVHD(String strName, String strType, String strVHDPath, ScLunPath lunpath) : base(strName, strType )
        {
            this.m_strVHDPath = strVHDPath;
			this.m_LUNPath = lunpath;
        }

        public ScVHD(String strName, String strType) : base(strName, strType)
        {
        }

        public String VHDPath
        {
            get { return this.m_strVHDPath; }
            set { this.m_strVHDPath = value; }
        }

		public ScLunPath LUNPath
		{
			get { return this.m_LUNPath; }
			set { this.m_LUNPath = value; }
		}

        public byte Bus
        {
            get { return this.m_BusId; }
            set { this.m_BusId = value; }
        }

        public byte LUN
        {
            get { return this.m_LUNId; }
            set { this.m_LUNId = value; }
        }

        public Int64 VHDSize
        {
            get { return this.m_lVHDSize; }
            set { this.m_lVHDSize = value; }
        }

		public VHDType VHDType
		{
			get { return this.m_VHDType; }
			set { this.m_VHDType = value; }
		}

        public VHDBusType VHDBusType
        {
            get { return this.m_VHDBusType; }
            set { this.m_VHDBusType = value; }
        }

		/// <summary>
		/// IDE maps to IDE and SCSI maps to SCSI; any other VHDBusType value yields Unknown.
		/// </summary>
		public VHDBusTypeInfo GetBusTypeInfo()
		{
            VHDBusTypeInfo vhdBusTypeInfo = VHDBusTypeInfo.Unknown;
			if (this.VHDBusType == VHDBusType.IDE)
			{
                vhdBusTypeInfo = VHDBusTypeInfo.IDE;
			}
            else if (this.VHDBusType == VHDBusType.SCSI)
			{
				vhdBusTypeInfo = VHDBusTypeInfo.SCSI;
			}
			return vhdBusTypeInfo;
		}

        /// <summary>
        /// Returns true only when a LUN path exists and its LunName is not empty; a LUN path with
        /// an empty name returns false.
        /// </summary>
        public Boolean IsPathOnGaldaLorLUN()
        {
            Boolean bStatus = false;

            if (null == m_LUNPath)
            {
                return bStatus;
            }

            if (!String.IsNullOrEmpty(this.m_LUNPath.LunName))
            {
                bStatus = true;
            }
            return bStatus;
        }

        /// <summary>
        /// Copies every field, including the inherited name, type and host, and calls
        /// ScLunPath.Clone for the LUN path. If that Clone returns something other than an
        /// ScLunPath, the copy's LUN path is null.
        /// </summary>
        public object Clone()
        {
            ScVHD vhd = new ScVHD();
            vhd.m_BusId = this.m_BusId;
            vhd.m_LUNId = this.m_LUNId;
            vhd.m_strVHDPath = this.m_strVHDPath;
            vhd.m_LUNPath = (this.m_LUNPath == null) ? null : this.m_LUNPath.Clone() as ScLunPath;
            vhd.m_VHDBusType = this.m_VHDBusType;
            vhd.m_lVHDSize = this.m_lVHDSize;
            vhd.m_VHDType = this.m_VHDType;
            vhd.m_strType = this.m_strType;
            vhd.m_strName = this.m_strName;
            vhd.m_strHost = this.m_strHost;
            return vhd;
        }
	}
}
