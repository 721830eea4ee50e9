using System;
using System.Runtime.Serialization;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Disk SCSI address
    /// </summary>
    [Serializable]
    [DataContract]
    public class SCSIAddress
    {
        [DataMember]
        protected ScLun m_Lun;
        // SCSI lun id
        [DataMember]
        protected ushort m_ScsiLun;
        // SCSI bus id
        [DataMember]
        protected uint m_ScsiBus;
        // SCSI port number
        [DataMember]
        protected ushort m_ScsiPortNumber;
        // SCSI target Id
        [DataMember]
        protected ushort m_ScsiTargetId;

        /// <summary>
        /// Creates a new instance of ScSCSIAddress class.
        /// </summary>
        /// <param name="iScsiPortNumber">SCSI port number.</param>
        /// <param name="iScsiBus">SCSI Bus ID.</param>
        /// <param name="iScsiTargetId">SCSI target ID.</param>
        /// <param name="iScsiLun">SCSI LUN.</param>
        public SCSIAddress(ushort iScsiPortNumber, uint iScsiBus,
                            ushort iScsiTargetId, ushort iScsiLun)
        {
            m_ScsiLun = iScsiLun;
            m_ScsiTargetId = iScsiTargetId;
            m_ScsiBus = iScsiBus;
            m_ScsiPortNumber = iScsiPortNumber;
        }

        /// <summary>
        /// Creates a new instance of SCSIAddress class.
        /// </summary>
        /// <param name="szDiskAddress">Disk SCSI address.</param>
        public SCSIAddress(string szDiskAddress)
        {
            // Each field is found by its keyword, and the digits must follow the keyword directly.
            // "Port2Path0Target1Lun3" gives port 2, bus 0, target 1, LUN 3. Text where a space or
            // colon follows the keyword gives 0.
            m_ScsiPortNumber = Convert.ToUInt16(ParseSCSIAddress(szDiskAddress, "Port"));
            // The bus value goes through ToUInt16 even though ScsiBus is a uint. Any parsed value
            // above 65535 in these four lines throws OverflowException from the constructor.
            m_ScsiBus = Convert.ToUInt16(ParseSCSIAddress(szDiskAddress, "Path"));
            m_ScsiTargetId = Convert.ToUInt16(ParseSCSIAddress(szDiskAddress, "Target"));
            m_ScsiLun = Convert.ToUInt16(ParseSCSIAddress(szDiskAddress, "Lun"));
        }

        /// <summary>
        /// String conversion operator overload.
        /// </summary>
        /// <returns>String representation of SCSI address.</returns>
        public override string ToString()
        {
            return string.Format("Port number = {0} Bus no = {1} Target Id = {2} LUN Id = {3}",
                                   m_ScsiPortNumber, m_ScsiBus, m_ScsiTargetId, m_ScsiLun);
        }

        /// <summary>
        /// ScsiLun
        /// </summary>
        public ushort ScsiLun
        {
            get
            {
                return m_ScsiLun;
            }
            set
            {
                m_ScsiLun = value;
            }
        }

        /// <summary>
        /// ScsiTargetId
        /// </summary>
        public ushort ScsiTargetId
        {
            get
            {
                return m_ScsiTargetId;
            }
            set
            {
                m_ScsiTargetId = value;
            }
        }

        /// <summary>
        /// ScsiBus
        /// </summary>
        public uint ScsiBus
        {
            get
            {
                return m_ScsiBus;
            }
            set
            {
                m_ScsiBus = value;
            }
        }

        /// <summary>
        /// ScsiPortNumber
        /// </summary>
        public ushort ScsiPortNumber
        {
            get
            {
                return m_ScsiPortNumber;
            }
            set
            {
                m_ScsiPortNumber = value;
            }
        }

        /// <summary>
        /// Method to Parse SCSI Address string.
        /// </summary>
        /// <param name="SCSIAddress">SCSI address.</param>
        /// <param name="key">Key to parse</param>
        /// <returns></returns>
        private static int ParseSCSIAddress(string SCSIAddress, string key)
        {
            int iRetVal = 0;
            try
            {
                int iIndex = 0;
                // Uses the first occurrence of the key, and the search is case-sensitive, so
                // "port" does not match "Port".
                iIndex = SCSIAddress.IndexOf(key, 0);
                iIndex += key.Length;
                // A key that ends the string leaves iIndex equal to Length, and the result stays
                // 0.
                if (iIndex >= 0 && iIndex < SCSIAddress.Length)
                {
                    string strValue = string.Empty;
                    GetKeyVal(SCSIAddress, ref strValue, ref iIndex);
                    // A failed parse leaves 0. That includes a digit run too long for an int, such
                    // as eleven digits.
                    int.TryParse(strValue, out iRetVal);
                }
            }
            catch (Exception)
            {
            }
            // Any exception, including one from a null address string, is swallowed and the result
            // is 0.
            return iRetVal;
        }


        /// <summary>
        /// Appends one decimal digit per call and recurses until a non-digit or the end of the
        /// string. The recursion depth equals the digit count, so "12:" yields "12" after two
        /// recursive calls.
        /// </summary>
        private static void GetKeyVal(string SCSIAddress, ref string val, ref int iIndex)
        {
            try
            {
                if (iIndex >= 0 && iIndex < SCSIAddress.Length)
                {
                    string str = SCSIAddress.Substring(iIndex, 1);
                    iIndex += 1;
                    int i = 0;
                    if (int.TryParse(str, out i) == true)
                    {
                        // A single character parses only if it is 0 to 9, so signs such as "+" and
                        // "-" stop the run.
                        val += i.ToString();
                        GetKeyVal(SCSIAddress, ref val, ref iIndex);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
