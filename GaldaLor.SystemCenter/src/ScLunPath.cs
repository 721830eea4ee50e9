/*
 * ScLunPath splits a filer:/vol/volume[/qtree]/lun string into filer, volume, optional qtree and
 * LUN names, and keeps the whole part after the colon in LunPath. It also carries a snapshot name
 * and two flags, which only callers set. Every value lives in a protected DataMember field, so the
 * data contract serializes the fields, and Clone copies all eight of them.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace GaldaLor.SystemCenter
{
    ///////////////////SMLunPath///////////////////
    #region Class
    [Serializable]
     [DataContract()] 
    public class ScLunPath
    {      
        #region Constructor
        /// <summary>
        /// f1:/vol/v1/q1/l1 gives filer f1, LunPath /vol/v1/q1/l1, volume v1, qtree q1 and LUN l1,
        /// while f1:/vol/v1/l1 leaves the qtree empty. The first segment is skipped without
        /// checking that it is vol, and segments after the fourth are ignored.
        /// </summary>
        public ScLunPath(string lunpath)
        {
            // A null lunpath throws here. With no colon the split has one part, so nothing is set
            // and no exception is raised; text after a second colon is dropped.
            string[] strSeparator = lunpath.Split(':'); //filer:lunpath -- lunpath contains '/vol/volumename'
            if (strSeparator.Length >= 2)
            {
                FilerName = strSeparator[0];
                LunPath = strSeparator[1];
                // RemoveEmptyEntries lets doubled or trailing slashes pass, so /vol//v1/l1/ still
                // yields three segments; fewer than three, as in f1:/vol/v1, throws.
                string[] strFilerSeparator = strSeparator[1].Split(new char[]{'/'}, StringSplitOptions.RemoveEmptyEntries);   //{'vol', 'volname', 'qtreename', 'lunname'}
                if (strFilerSeparator.Length > 3)
                {
                    VolumeName = strFilerSeparator[1];
                    QTreeName = strFilerSeparator[2];
                    LunName = strFilerSeparator[3];
                }
                else if (strFilerSeparator.Length > 2)
                {
                    VolumeName = strFilerSeparator[1];
                    LunName = strFilerSeparator[2];
                }
                else
                    throw new Exception("Invalid LUN path - no LUN name is specified.");
            }
        }

        /// <summary>
        /// Clone uses this constructor; every string stays empty and both flags false.
        /// </summary>
        public ScLunPath()
        { }
        #endregion

        #region Methods
        public void Initialize()
        {
        }
        #endregion

        #region Properties
        [DataMember] protected bool m_bSnapshotPath;
        [DataMember] protected bool m_bQtreePath;
        [DataMember] protected string m_strFilerName = string.Empty;
        [DataMember] protected string m_strLunPath = string.Empty;
        [DataMember] protected string m_strLunName = string.Empty;
        [DataMember] protected string m_strQtreeName = string.Empty;
        [DataMember] protected string m_strVolumeName = string.Empty;
        [DataMember] protected string m_strSnapName = string.Empty;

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

        public string SnapName
        {
            get
            {
                return m_strSnapName;
            }
            set
            {
                m_strSnapName = value;
            }
        }

        public bool SnapshotPath
        {
            get
            {
                return m_bSnapshotPath;
            }
            set
            {
                m_bSnapshotPath = value;
            }
        }

        public bool QtreePath
        {
            get
            {
                return m_bQtreePath;
            }
            set
            {
                m_bQtreePath = value;
            }
        }

        public string LunPath
        {
            get
            {
                return m_strLunPath;
            }
            set
            {
                m_strLunPath = value;
            }
        }

        /// <summary>
        /// Makes copy of current lun path structure.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Every field is a string or a bool, so the copy shares nothing the original can later
            // change. The method returns object, so callers cast the result to ScLunPath.
            ScLunPath clonePath = new ScLunPath();
            clonePath.m_strFilerName = this.m_strFilerName;
            clonePath.m_strLunPath = this.m_strLunPath;
            clonePath.m_strLunName = this.m_strLunName;
            clonePath.m_strQtreeName = this.m_strQtreeName;
            clonePath.m_strVolumeName = this.m_strVolumeName;
            clonePath.m_strSnapName = this.m_strSnapName;
            clonePath.m_bSnapshotPath = this.m_bSnapshotPath;
            clonePath.m_bQtreePath = this.m_bQtreePath;
            return clonePath;
        }
        #endregion
    }
    #endregion
}
