/*
 * Holds LUN data types derived from ScObject. ScLunSize keeps a size either as a byte count or as
 * text such as 1.5gb, and turns the text into bytes on the first read of Size through
 * SizeBytesInt64. ScLun stores a LUN's filer, volume, optional qtree, name, GUID, mount point and
 * size. It rebuilds the filer:/vol/... location string that ScLunPath parses back into the same
 * parts.
 */
using System;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;
using System.Globalization;

namespace GaldaLor.SystemCenter
{

    ///////////////////SMLunSize///////////////////
    #region Class
    [Serializable]
    [DataContract()] 
    public class ScLunSize : ScObject
    {
        #region Constructor
        public ScLunSize() : base()
        { }

        /// <summary>
        /// Sets the bytes directly; while that value is non-zero, the Size getter ignores SizeStr.
        /// </summary>
        public ScLunSize(long iSize)
        {
            Size = iSize;
        }
        #endregion
	    
	    /// <summary>
	    /// Both members are serialized. A byte count of 0 means not yet known, so a SizeStr such as
	    /// 0gb is parsed again on every read.
	    /// </summary>
	    [DataMember] protected long m_lunSize;
        [DataMember] protected string m_strLunSize = string.Empty;

        public string SizeStr { get { return m_strLunSize; } set { m_strLunSize = value; } }

        public long Size
        {
            get
            {
                // Parses only while the cached count is 0 and keeps the result, so changes to
                // SizeStr have no effect once a non-zero value is stored.
                if ((m_lunSize == 0) && (!m_strLunSize.Equals(System.String.Empty)))
                {
                    // Verify that the string value is valid.
                    Regex validationRegex = new Regex(RegExValidLunSize, RegexOptions.IgnoreCase);

                    if (validationRegex.IsMatch(m_strLunSize))
                    {
                        // The pattern guarantees a two-letter unit at the end: "1.5gb" splits into
                        // "1.5" and "gb", and 1.5 x 1024^3 gives 1610612736.
                        string strSizeMultiplier = m_strLunSize.Substring(m_strLunSize.Length - 2);
                        string strSizeValue = m_strLunSize.Substring(0, m_strLunSize.Length - 2);
                        m_lunSize = SizeBytesInt64(strSizeValue, strSizeMultiplier.ToUpper());
                    }
                    else
                    {
                        Regex validationDefaultRegex = new Regex(RegExDefaultLunSize);
                        // A bare number counts as gigabytes, so "10" becomes 10737418240. Text
                        // matching neither pattern, such as "10 gb" with a space, leaves the size
                        // at 0.
                        if (validationDefaultRegex.IsMatch(m_strLunSize))
                        {
                            string strSizeMultiplier = "gb";
                            string strSizeValue = m_strLunSize;
                            m_lunSize = SizeBytesInt64(strSizeValue, strSizeMultiplier.ToUpper());
                        }
                    }
                }

                return m_lunSize;
            }

            set
            {
                m_lunSize = value;
            }
        }

        /// <summary>
        /// Returns raw bytes for a given size and multiplier.
        /// </summary>
        /// <param name="size"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static long SizeBytesInt64(string size, string unit)
        {
            // unit must already be upper case; any other text, including "gb" or an empty string,
            // falls to the default case and counts plain bytes. A null size throws here, before
            // the try.
            size = size.Trim();
            long nSize = 0;
            try
            {
                // decimal keeps the fraction exact and the cast to long truncates, so "0.5" KB
                // gives 512 and "1.0001" KB gives 1024. Unparsable text, or a result beyond the
                // long range, is caught and yields -1, which the Size getter then keeps as its
                // cached value.
                switch (unit)
                {
                    case "TB":
                        nSize = (long)(decimal.Parse(size, CultureInfo.InvariantCulture) * (decimal)1024 * (decimal)1024 * (decimal)1024 * (decimal)1024);
                        break;
                    case "GB":
                        nSize = (long)(decimal.Parse(size, CultureInfo.InvariantCulture) * (decimal)1024 * (decimal)1024 * (decimal)1024);
                        break;
                    case "MB":
                        nSize = (long)(decimal.Parse(size, CultureInfo.InvariantCulture) * (decimal)1024 * (decimal)1024);
                        break;
                    case "KB":
                        nSize = (long)(decimal.Parse(size, CultureInfo.InvariantCulture) * (decimal)1024);
                        break;
                    default:
                        nSize = (long)decimal.Parse(size, CultureInfo.InvariantCulture);
                        break;
                }
            }
            catch
            {
                nSize = -1;
            }

            return nSize;
        }

        /// <summary>
        /// The first pattern is matched ignoring case and needs a tb, gb, mb or kb unit. Neither
        /// pattern accepts a sign, spaces or a number starting with a dot.
        /// </summary>
        public const string RegExValidLunSize = "^(\\d+\\.?\\d*)([tgmk][b])$";
        public const string RegExDefaultLunSize = "^\\d+\\.?\\d*$";
    }
    #endregion


    ///////////////////SMLun///////////////////
    #region Class
    [Serializable]
    [DataContract()] 
    public class ScLun : ScObject
    {
        #region Constructor
        public ScLun()
        { }

        /// <summary>
        /// Prints four lines; Lun Size is the raw LunSize byte number, and the location comes from
        /// GetLunPath.
        /// </summary>
        public string ToString()
        {
            string lunstring;
            lunstring = string.Format("Volume GUID = {0}\n" +
                                    "Filer Name = {1}\n" +
                                    "Lun Path = {2}\n" +
                                    "Lun Size = {3}",
                                    VolumeGUID,
                                    FilerName,
                                    GetLunPath(),
                                    LunSize
                                    );
            return lunstring;
        }

        /// <summary>
        /// Copies only the four path parts; VolumeGUID, MountPoint and LunSize keep their defaults.
        /// </summary>
        public ScLun(ScLunPath LunPath)
        {
            FilerName = LunPath.FilerName;
            VolumeName = LunPath.VolumeName;
            QTreeName = LunPath.QTreeName;
            LunName = LunPath.LunName;
        }
        #endregion

        #region Properties
        /// <summary>
        /// LunSize here is a plain stored number, with none of ScLunSize's text parsing.
        /// </summary>
        [DataMember] protected long m_lunSize;
        [DataMember] protected string m_strFilerName = string.Empty;
        [DataMember] protected string m_strLunName = string.Empty;
        [DataMember] protected string m_strQtreeName = string.Empty;
        [DataMember] protected string m_strVolumeName = string.Empty;
        [DataMember] protected string m_strVolumeGUID = string.Empty;
        [DataMember] protected string m_strMountPoint = string.Empty;
        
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

        public string FilerName
        {
            get
            {
                return m_strFilerName;
            }
            set
            {
                m_strFilerName = value;
            }
        }

        public string LunName
        {
            get
            {
                return m_strLunName;
            }
            set
            {
                m_strLunName = value;
            }
        }

        public string QTreeName
        {
            get
            {
                return m_strQtreeName;
            }
            set
            {
                m_strQtreeName = value;
            }
        }

        public string VolumeName
        {
            get
            {
                return m_strVolumeName;
            }
            set
            {
                m_strVolumeName = value;
            }
        }

        /// <summary>
        /// Filer f1, volume v1, no qtree and LUN l1 give f1:/vol/v1/l1; with qtree q1 the result is
        /// f1:/vol/v1/q1/l1. A null qtree counts as none, and an empty filer still leaves the
        /// leading colon.
        /// </summary>
        public string GetLunPath()
        {
            string strLunPath = null;

            if ((QTreeName != null) && (QTreeName != string.Empty))
                strLunPath = "/vol/" + VolumeName + "/" + QTreeName + "/" + LunName;
            else
                strLunPath = "/vol/" + VolumeName + "/" + LunName;

            string strLunLocation = string.Format("{0}:{1}", (string.IsNullOrEmpty(FilerName) ? string.Empty : FilerName), strLunPath);
            return strLunLocation;
        }

        public long LunSize
        {
            get
            {
                return m_lunSize;
            }
            set
            {
                m_lunSize = value;
            }
        }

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
        #endregion
    }
    #endregion
}
