/*
 * Defines the data types passed across the service boundary. ScSnap and ScVolume identify a
 * snapshot and a volume by filer, volume and snapshot names, with equality that ignores case.
 * ScSnapList and ScObjVolumeInfo use that equality to drop duplicates and to look up volumes by a
 * "filer:volume" key, and ScVolumeGroupInfo groups application objects with their volumes.
 * ScKeyValue and ScKeyValueCollection can be written by both DataContractSerializer and
 * XmlSerializer. ScException collects details from many exception kinds, and ScFault and
 * GenerateFaultException turn any exception into a FaultException<ScFault>; result, event-log and
 * operation constants complete the set.
 */
using System;
using System.ServiceModel;

namespace GaldaLor.SystemCenter
{
    
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    #region Classes corresponding to new datacontracts
    /// <summary>
	/// Class corresponding to the SCSnap datacontract
	/// </summary>
    public class ScSnap : IComparable
    {
        /// <summary>
        /// Snapshot name. Together with the volume's filer and volume names it forms the identity
        /// used by CompareTo, == and !=, and all three are lower-cased before comparing, so case
        /// alone never separates two snapshots.
        /// </summary>
        public string strSnap = string.Empty;
        /// <summary>
        /// Starts as an empty ScVolume, so the getters below return empty strings rather than null
        /// until a constructor replaces it.
        /// </summary>
        public ScVolume vol = new ScVolume();

        public ScSnap()
        { }

        public ScSnap(string strFiler, string strVol, string snap)
        {
            // Builds a fresh ScVolume from the two names; the GUID and shared flag keep their
            // defaults (empty and false) in this overload.
            vol = new ScVolume(strFiler, strVol);
            strSnap = snap;
        }
        public ScSnap(string strFiler, string strVol, string snap, string strVolumeGuid, bool bShared)
        {
            vol = new ScVolume(strFiler, strVol);
            vol.VolumeGuid = strVolumeGuid;
            vol.bShared = bShared;
            strSnap = snap;
        }

        /// <summary>
        /// Only this overload sets creationTime; every other constructor leaves it at 0.
        /// </summary>
        public ScSnap(string strFiler, string strVol, string snap, string strVolumeGuid, bool bShared, UInt64 creationTime)
        {
            vol = new ScVolume(strFiler, strVol);
            vol.VolumeGuid = strVolumeGuid;
            vol.bShared = bShared;
            strSnap = snap;
            this.creationTime = creationTime;
        }

        /// <summary>
        /// Stores the caller's ScVolume instance itself, so later changes to that volume show
        /// through this snapshot's properties. A null volume is accepted, and the getters then fall
        /// back to their catch defaults.
        /// </summary>
        public ScSnap(string snap, ScVolume volume)
        {
            vol = volume;
            strSnap = snap;
        }

        public string Snap
        {
            get
            {
                try
                {
                    return strSnap;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public UInt64 CreationTime
        {
            get
            {
                 try
                {
                    return creationTime;
                }
                catch (Exception)
                {
                    return 0;
                }
                 catch
                 {
                    return 0;
                 }
            }
        }

        /// <summary>
        /// Reads through vol. If vol is null, the member access throws and the catch returns an
        /// empty string; StorageSystem, VolumeGuid and IsShared follow the same pattern with "" or
        /// false.
        /// </summary>
        public string Volume
        {
            get
            {
                try
                {
                    return vol.strVolume;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string StorageSystem
        {
            get
            {
                try
                {
                    return vol.strFiler;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the same field that ScVolume.VolumeGuid exposes, so a GUID set through either
        /// one is seen by both.
        /// </summary>
        public string VolumeGuid
        {
            get
            {
                try
                {
                    return vol.strVolumeGuid;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
                 catch
                 {
                     return string.Empty;

                 }
            }
        }

        public bool IsShared
        {
            get
            {
                try
                {
                    return vol.bShared;
                }
                catch (Exception)
                {
                    return false;
                }
                 catch   
                 {
                     return false;
                 }
            }
        }

        /// <summary>
        /// Returns only 0 (same snapshot, volume and filer, ignoring case) or -1, including for
        /// null or non-ScSnap arguments, so it signals equality rather than an order. VolumeGuid,
        /// IsShared and CreationTime take no part.
        /// </summary>
        public int CompareTo(object obj)
        {
            ScSnap snap = obj as ScSnap;

            if (snap == null)
                return -1;

            if ((Snap.ToLower() == snap.Snap.ToLower()) &&
                (Volume.ToLower() == snap.Volume.ToLower()) &&
                (StorageSystem.ToLower() == snap.StorageSystem.ToLower()))
                return 0;
            else
                return -1;
        }

        /// <summary>
        /// Compares the same three names as CompareTo, ignoring case. A null operand makes the
        /// property access throw, and the catch turns that into false.
        /// </summary>
        public static bool operator ==(ScSnap snap1, ScSnap snap2)
        {
            //return true if equal
            try
            {
                if ((snap1.Snap.ToLower() == snap2.Snap.ToLower()) &&
                    (snap1.Volume.ToLower() == snap2.Volume.ToLower()) &&
                    (snap1.StorageSystem.ToLower() == snap2.StorageSystem.ToLower()))
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Exact inverse of ==: the same three names are compared, and a null operand ends in the
        /// catch, which returns true.
        /// </summary>
        public static bool operator !=(ScSnap snap1, ScSnap snap2)
        {
            try
            {
                if ((snap1.Snap.ToLower() == snap2.Snap.ToLower()) &&
                    (snap1.Volume.ToLower() == snap2.Volume.ToLower()) &&
                    (snap1.StorageSystem.ToLower() == snap2.StorageSystem.ToLower()))
                    return false;
                else
                    return true;
            }
             catch (Exception)
             {
                 return true;
             }
             catch
             {
                 return true;
             };
        }

        public UInt64 creationTime; //create_time from snapinfo.
    }

    /// <summary>
    /// DataContract corresponding to the ArrayOfScSnap
    /// </summary>
    public class ScSnapList
    {
        /// <summary>
        /// AddSnap and AddSnaps keep this list free of duplicates as judged by ScSnap ==. Calling
        /// Add on this public list directly skips that check.
        /// </summary>
        public System.Collections.Generic.List<ScSnap> snaps = new System.Collections.Generic.List<ScSnap>();

        public ScSnapList()
        {
        }

        /// <summary>
        /// Linear scan, so each add costs one comparison per existing entry. When a duplicate is
        /// found, the snap already in the list is kept, with its GUID and creation time. A null
        /// snap never matches, because == turns the null access into false, so it is appended.
        /// </summary>
        public void AddSnap(ScSnap snap)
        {
            foreach (ScSnap s in snaps)
            {
                /* If the snap already exists in the list, return. */
                if (s == snap)
                    return;
            }

            /* Add the snap to the list. */
            snaps.Add(snap);
        }

        /// <summary>
        /// Each incoming snap is checked against the current list, including snaps added earlier in
        /// this same call, so duplicates inside the input also collapse. Example with one filer and
        /// volume: existing {A}, incoming {a, B, b} leaves {A, B}.
        /// </summary>
        public void AddSnaps(ScSnapList lstSnaps)
        {
            if (lstSnaps == null || lstSnaps.snaps.Count <= 0)
                return;

            foreach (ScSnap snap in lstSnaps.snaps)
            {
                bool bFound = false;
                foreach (ScSnap s in snaps)
                {
                    if (s == snap)
                    {
                        bFound = true;
                        break;
                    }
                }

                if (!bFound)
                {
                    snaps.Add(snap);
                }
            }
        }
    }

    /// <summary>
    /// Contains a volume and corresponding filer name
    /// For eg: toaster:/vol/sqlvol
    /// </summary>
    public class ScVolume : IComparable
    {
        /// <summary>
        /// Carried along with the volume but ignored by ==, != and CompareTo.
        /// </summary>
        public bool bShared = false;

        public string strFiler = string.Empty;
        public string strVolume = string.Empty;
        /// <summary>
        /// Filled only by the LUN-path constructor; it stays empty otherwise.
        /// </summary>
        public string strLUNPath = string.Empty;
        public string strVolumeGuid = string.Empty;

        public ScVolume()
        {
        }
        
        public ScVolume(string filer, string volume)
        {
            strFiler = filer;
            strVolume = volume;
        }

        /// <summary>
        /// The bool only selects this overload; its value is never read. The volume name comes from
        /// GetVol, e.g. "/vol/sqlvol/lun1" gives strVolume "sqlvol".
        /// </summary>
        public ScVolume(string filer, string lunPath, bool blunPath)
        {
            strFiler = filer;
            strVolume = GetVol(lunPath);
            strLUNPath = lunPath;
        }
  
        /// <summary>
        /// Parses a "filer:volume" string. For "toaster:sqlvol", strFiler becomes "toaster" and
        /// strVolume "sqlvol". Null or empty input leaves both fields empty.
        /// </summary>
        public ScVolume(string vol)
        {
            if (string.IsNullOrEmpty(vol))
                return;
            
            string[] arrVol = vol.Split(new char[] { ':' });

            // Input with no colon gives a single part, so the fields stay empty. Parts after the
            // second are ignored: "a:b:c" gives filer "a" and volume "b".
            if (arrVol != null &&
                arrVol.Length < 2)
                return;

            strFiler = arrVol[0];
            strVolume = arrVol[1];
        }

        /// <summary>
        /// Splits a LUN path on '/', and returns the third part when there are at least
        /// MIN_LUN_PARTS parts, otherwise an empty string. The leading '/' makes part 0 empty:
        /// "/vol/sqlvol/lun1" splits into "", "vol", "sqlvol", "lun1", giving "sqlvol".
        /// </summary>
        public static string GetVol(string lun)
        {
            string[] arrVol = null;

            try
            {
                if (string.IsNullOrEmpty(lun))
                    return string.Empty;

                arrVol = lun.Split(new char[] { '/' });

                if (arrVol == null ||
                    arrVol.Length < MIN_LUN_PARTS)
                    return string.Empty;

                return arrVol[2];
            }
            catch (Exception)
            {
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Lower-case "filer:volume" key, e.g. "toaster:sqlvol". ScObjVolumeInfo.VolumeExists
        /// matches against this string, and it has the same shape that ScVolume(string) parses.
        /// </summary>
        public string Volume
        {
            get
            {
                try
                {
                    return strFiler.ToLower() + ":" + strVolume.ToLower();

                }
                catch (Exception)
                {
                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string VolumeGuid
        {
            get
            {
                return strVolumeGuid;
            }
            set
            {
                strVolumeGuid = value;
            }
        }

        /// <summary>
        /// Returns 1 for null or non-ScVolume arguments, 0 when filer and volume match ignoring
        /// case, and -1 for any other value, so two different volumes never order above each other.
        /// </summary>
        public int CompareTo(object obj)
        {
            ScVolume vol = obj as ScVolume;

            if (vol == null)
                return 1;
            else if (strFiler.ToLower() == vol.strFiler.ToLower() && strVolume.ToLower() == vol.strVolume.ToLower())
                return 0;
            else
                return -1;
        }

        public static bool operator ==(ScVolume vol1, ScVolume vol2)
        {
            //return true if equal
            try
            {
                // ReferenceEquals covers the same-instance case and the case where both operands
                // are null. The casts to object below keep the null checks from calling this
                // operator recursively.
                if (Object.ReferenceEquals(vol1, vol2))
                {
                    return true;
                }

                if (((object)vol1 == null) || ((object)vol2 == null))
                {
                    return false;
                }

                // Only filer and volume names count; LUN path, GUID and shared flag are ignored.
                if (vol1.strFiler.ToLower() == vol2.strFiler.ToLower() && vol1.strVolume.ToLower() == vol2.strVolume.ToLower())
                    return true;
                else
                    return false;
            }

            catch (Exception)
            {
                return false;
            }
            catch
            {
                return false;
            }
        }

        public static bool operator !=(ScVolume vol1, ScVolume vol2)
        {
            try
            {

                // Mirrors ==: the same instance or two nulls give false, exactly one null gives
                // true, and otherwise filer and volume names are compared ignoring case.
                if (object.ReferenceEquals(vol1, vol2))
                {
                    return false;
                }

                if ((object)vol1 == null || (object)vol2 == null)
                {
                    return true;
                }

                if (vol1.strFiler.ToLower() == vol2.strFiler.ToLower() && vol1.strVolume.ToLower() == vol2.strVolume.ToLower())
                    return false;
                else
                    return true;
            }
            catch (Exception)
            {
                return true;
            }
            catch
            {
                return true;
            }
        }
        /// <summary>
        /// Four parts are needed, so a path of only "/vol/name" (three parts) yields an empty
        /// volume from GetVol.
        /// </summary>
        private const int MIN_LUN_PARTS = 4;
    }
    /// <summary>
    /// COntains the filer and volume names in a list
    /// Basically contains ArrayOfScVolume
    /// For eg: toaster:/vol/sqlvol1
    ///         toaster:/vol/sqlvol2
    /// </summary>
    public class ScVolumes
    {
        public ScVolumes()
        {
        }

        /// <summary>
        /// Stores the caller's list by reference, so items added to it later also appear here.
        /// </summary>
        public ScVolumes(List<ScVolume> vols)
        {
            volumes = vols;

        }

        public List<ScVolume> volumes = new List<ScVolume>();
    }

    /// <summary>
    /// Each application object could have underlying volumes
    /// and co-ordinating objects
    /// </summary>
    public class ScObjVolumeInfo
    {
        public ScObject obj;
        public ScVolumes vols = new ScVolumes();
        /// <summary>
        /// Stays null until set; ToString checks for null before walking it.
        /// </summary>
        public List<ScObjVolumeInfo> lstCoObjects = null;

        public ScObjVolumeInfo()
        {
        }

        /// <summary>
        /// strVol must be in the lower-cased "filer:volume" form of ScVolume.Volume, compared
        /// ignoring case. "Toaster:SqlVol" matches filer "toaster" with volume "sqlvol". Empty
        /// input, or no volumes, gives false.
        /// </summary>
        public bool VolumeExists(string strVol)
        {
            try
            {
                if (string.IsNullOrEmpty(strVol))
                    return false;

                if (vols == null || vols.volumes == null || vols.volumes.Count <= 0)
                    return false;

                foreach (ScVolume vol in vols.volumes)
                {
                    if (vol.Volume.ToLower() == strVol.ToLower())
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Needs obj to be non-null. Co-objects are printed by recursive ToString calls, so each
        /// nesting level adds one call.
        /// </summary>
        public override string ToString()
        {
            string strBuffer = "ScObject ID  = " + obj.Id + " , ScObject Name = " + obj.Name + ", ScObjectHost " + obj.Host + Environment.NewLine;

            foreach (ScVolume vol in vols.volumes)
            {
                strBuffer += "ScVolumes volume = " + vol.Volume + ", ScVolumes volume =" + vol.VolumeGuid + Environment.NewLine;
            }

            if (lstCoObjects != null && lstCoObjects.Count > 0)
            {
                strBuffer += " lstCoObjects  " + Environment.NewLine;
                foreach (ScObjVolumeInfo vol in lstCoObjects)
                {
                    strBuffer += vol.ToString();
                }
            }
            return strBuffer;
        }
    }

    /// <summary>
    /// This is a list that contains volumes that belong
    /// to different application objects
    /// for eg: Sqlserver database objects
    ///         Objectselection.GetOutputSet()
    /// </summary>
    public class ScVolumeGroupInfo
    {
        public System.Guid id;
        public ScVolumeGroupInfo()
        {
            // A fresh GUID is generated per instance. Here it is read only by ToString.
            id = Guid.NewGuid();
        }

        /// <summary>
        /// Joins each object's description with a trailing space and wraps the result in brackets.
        /// Two objects described "db1" and "db2" give "[db1 db2 ]", and no objects give "[]". Any
        /// exception, such as a null obj, yields an empty string.
        /// </summary>
        public string GetDescription()
        {
            try
            {
                string strObj = string.Empty;

                foreach (ScObjVolumeInfo objVolInfo in objInfo)
                {
                    strObj += objVolInfo.obj.GetDescription() + " ";
                }

                strObj = "[" + strObj + "]";

                return strObj;
            }
            catch (Exception)
            {
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// Returns a new list in objInfo order, but the ScObject instances themselves are shared,
        /// not copied.
        /// </summary>
        public List<ScObject> GetScObjects()
        {
            List<ScObject> listObj = new List<ScObject>();
            foreach (ScObjVolumeInfo node in objInfo)
            {
                listObj.Add(node.obj);
            }
            return listObj;
        }

        public override string ToString()
        {
            string strBuffer = string.Format("Id  = {0}", id) + Environment.NewLine;

            foreach (ScObjVolumeInfo objVolInfo in objInfo)
            {
                strBuffer += objVolInfo.ToString() + Environment.NewLine;
            }
            return strBuffer;
        }

        /// <summary>
        /// Both GetDescription and ToString iterate this list, and each entry's obj is dereferenced
        /// in the descriptions.
        /// </summary>
        public List<ScObjVolumeInfo> objInfo = new List<ScObjVolumeInfo>();
    }
    #endregion /* Classes corresponding to new datacontracts */
    

    /// <summary>
    /// Basic Data Contract
    /// </summary>
    [DataContract]
    public class ScKeyValue
    {
        public ScKeyValue()
        {
        }

        /// <summary>
        /// All three values are stored as strings; type names the kind of object to create when the
        /// pair is loaded.
        /// </summary>
        public ScKeyValue(string key, string value, string type)
        {
            m_strKey = key;
            m_Value = value;
            m_strType = type;
        }

        /// <summary>
        /// Copies through the public properties; a null argument throws NullReferenceException.
        /// </summary>
        public ScKeyValue(ScKeyValue keyValue)
        {
            m_strKey = keyValue.Key;
            m_Value = keyValue.Value;
            m_strType = keyValue.Type;
        }

        /// <summary>
        /// m_strType is the type of the property. This type will
        /// be persisted, and during loading of the DataContract, this type will be used to
        /// instantiate an object of a particular type
        /// </summary>
        [XmlAttribute("type")]
        public string Type
        {
            get { return m_strType; }
            set { m_strType = value; }
        }

        [XmlAttribute("value")]
        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        [XmlAttribute("key")]
        public string Key
        {
            get { return m_strKey; }
            set { m_strKey = value; }
        }

        /// <summary>
        /// Null-safe way to read Value: a null pair gives an empty string.
        /// </summary>
        public static string GetValue(ScKeyValue val)
        {
            try
            {
                if (val == null)
                    return string.Empty;

                return val.Value;
            }
            catch (Exception)
            {
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Return description of this object.
        /// </summary>
        /// <returns></returns>
        public string GetDescription()
        {
            // Formats "key : value", e.g. key "snap" and value "s1" give "snap : s1".
            try
            {
                string strData = string.Format("{0} : {1}", m_strKey, m_Value);
                return strData;
            }
            catch (Exception)
            {
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// DataContractSerializer writes these protected fields, while XmlSerializer skips them and
        /// writes the public properties as "type", "value" and "key" attributes. Both views read
        /// and write the same storage.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        protected string m_strType = string.Empty;

        [DataMember]
        [XmlIgnore]
        protected string m_Value = string.Empty;

        [DataMember]
        [XmlIgnore]
        protected string m_strKey = string.Empty;

    }


    /// <summary>
    /// Basic Data Contract
    /// </summary>
    [DataContract]
    [KnownType(typeof(ScKeyValue[]))]
    public class ScKeyValueCollection
    {
        /// <summary>
        /// With XmlElement, each entry is written as a repeated "data" element with no wrapping
        /// element. The setter can replace the list with null, which GetDescription checks for.
        /// </summary>
        [XmlElement("data")]
        public List<ScKeyValue> Data
        {
            get { return keyvalueCollection; }
            set { keyvalueCollection = value; }
        }

        /// <summary>
        /// One "key : value" line per entry, each ending in Environment.NewLine. A null or empty
        /// collection gives an empty string.
        /// </summary>
        public string GetDescription()
        {
            try
            {
                if (keyvalueCollection == null || keyvalueCollection.Count <= 0)
                {
                    return string.Empty;
                }

                string strResult = string.Empty;
                foreach (var data in keyvalueCollection)
                {
                    strResult += data.GetDescription() + Environment.NewLine;
                }

                return strResult;
            }
            catch (Exception)
            {
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// This protected field is what DataContractSerializer writes; XmlSerializer uses the Data
        /// property instead.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        protected List<ScKeyValue> keyvalueCollection = new List<ScKeyValue>();
    }

    [DataContract]
    [Serializable]
    public class ScHyperVVM : ScObject
    {
        [DataMember]
        public HyperVVMInfoDetail vminfoDetail;

        public ScHyperVVM()
        {

        }

        /// <summary>
        /// vmInfo must be non-null, because its GUID and name are read at once. They become the
        /// inherited Id and Name, and Type is fixed to the HYPERV_VM constant.
        /// </summary>
        public ScHyperVVM(string strHost, HyperVVMInfoDetail vmInfo)
        {
            vminfoDetail = vmInfo;
            Host = strHost;
            Id = vminfoDetail.szGUID;
            Name = vminfoDetail.szName;
            Type = ApplicationTypeConstants.HYPERV_VM;
        }
    }

    [DataContract]
    public class HyperVVMDisk
    {
        [DataMember]
        public string szMountPoint;
        [DataMember]
        public string szVHDFullPath;
        [DataMember]
        public UInt32 diskID;
        /// <summary>
        /// Both flags default to false, so a disk received without them reads as neither a boot
        /// disk nor a CSV disk.
        /// </summary>
        [DataMember]
        public bool bHypervBootDisk = false;
        [DataMember]
        public bool bCSVDisk = false;
        [DataMember]
        public string szCSVReparsePoint;
        [DataMember]
        public string szCSVVolumeName;
        [DataMember]
        public string szCSVCoordinatingNode;
    }

    [DataContract]
    public class HyperVVMInfoDetail
    {
        [DataMember]
        public string szName;
        [DataMember]
        public string szGUID;
        [DataMember]
        public M_EHyperV_VM_State eHyperV_VM_state;
        [DataMember]
        public string szClusterOwner;
        [DataMember]
        public bool bClustered = false;
        [DataMember]
        public string szVMSnapshotFileLocation;
        [DataMember]
        public string szClusterName;
        [DataMember]
        public string szClusterGroup;
        [DataMember]
        public string szVMResourceName;
        [DataMember]
        public string szVMConfigurationResourceName;

        /// <summary>
        /// Stays null unless the sender supplies disks, so readers need to check it before
        /// iterating.
        /// </summary>
        [DataMember]
        public List<HyperVVMDisk> vmDiskArray;
    }

    #region common operation constants
    /// <summary>
    /// Each field holds a lower-case key string that is used as given. These are mutable static
    /// fields rather than const, so any code can reassign them at run time.
    /// </summary>
    public static class SCOperationConstants
    {
        public static string Name = "name";
        public static string Id ="id";
        public static string TimeStamp = "timestamp";
        public static string App = "app";
        public static string AppType = "apptype";
        public static string Object = "obj";
        public static string ObjectType = "objtype";
        public static string ObjectId = "objid";
        public static string VssSnapshotSetId = "vss_ss_set_id";
        public static string VssSnapshotIds = "vss_ss_id";

        public static string NoCoBackups = "no_co_backups";
        public static string CoBackupSifPaths = "cobackup_sifpaths";
        public static string CoBackupComponents = "cobackup_objects";
		
		public static string Vss_Metadata = "vss_metadata" ;

		public static string pg_name = "pg_name";

		public static string pg_id = "pg_id";

		public static string job_id = "job_id";

		public static string time_stamp = "time_stamp";

		public static string  policy_name = "policy_name";
		
		public static string policy_id = "policy_id";
		
		public static string objects = "sm_objects";

        public static string snapname = "snap";

        public static string vss_snapname = "vss_snap";

        public static string partial_pg_backup = "partial_pg_backup";
    }
    #endregion /* common operation constants */

    #region smcore datacontracts

    #region smgetstatus datacontract
    /// <summary>
    /// Adds no members; the derived type alone separates the status call's request and response
    /// from other ScRequest and ScResponse types.
    /// </summary>
    [DataContract]
    public class SmGetStatusRequest: ScRequest
    {
    }
    
    [DataContract]
    public class SmGetStatusResponse : ScResponse
    {
    }
    #endregion

    #region generic exceptiondatacontract

    [DataContract]
    public class ScFault
    {
        /// <summary>
        /// Starts with "Unknown Error" so that a null exception still yields a readable message.
        /// Otherwise all ScException details are copied, including ErrorCode and Response.
        /// </summary>
        public ScFault(ScException ex)
        {
            Message = "Unknown Error";
            if (ex == null)
                return;

            Message = ex.Message;
            ErrorCode = ex.ErrorCode;
            Type = ex.Type;
            HelpLink = ex.HelpLink;
            Source = ex.Source;
            Resolution = ex.Resolution;
            Description = ex.Description;
            StackTrace = ex.StackTrace;
            Detail = ex.Detail;
            Response = ex.Response;
        }

        /// <summary>
        /// A plain Exception provides only message, help link, source and stack trace. ErrorCode
        /// stays 0 and the other strings stay empty.
        /// </summary>
        public ScFault(Exception ex)
        {
            Message = "Unknown Error";
            if (ex == null)
                return;

            Message = ex.Message;
            HelpLink = ex.HelpLink;
            Source = ex.Source;
            StackTrace = ex.StackTrace;
        }

        public ScFault(string message)
        {
            Message = "Unknown Error";
            // The placeholder is overwritten immediately, so Message ends up exactly as given.
            Message = message;
        }

        [DataMember]
        public string Type
        {
            get { return strType; }
            set { strType = value;}
        }

        [DataMember]
        public string HelpLink
        {
            get { return strHelpLink; }
            set { strHelpLink = value; }
        }

        [DataMember]
        public string Source
        {
            get { return strSource; }
            set { strSource= value;}
        }

        [DataMember]
        public string Resolution
        {
            get { return strResolution; }
            set { strResolution = value;}
        }

        [DataMember]
        public string Description
        {
            get { return strDescription; }
            set { strDescription = value;}
        }

        [DataMember]
        public string StackTrace
        {
            get { return strStackTrace; }
            set { strStackTrace = value;}
        }

        [DataMember]
        public string Detail
        {
            get { return strDetail; }
            set { strDetail = value; }
        }

        [DataMember]
        public string Message
        {
            get { return strMessage; }
            set { strMessage = value;}
        }

        [DataMember]
        public int ErrorCode
        {
            get { return nErrorCode; }
            set { nErrorCode = value;}
        }

        /// <summary>
        /// Lets a fault carry an ScResponse back to the caller alongside the error details.
        /// </summary>
        [DataMember]
        public ScResponse Response
        {
            get { return response; }
            set { response = value; }
        }

        /* Utility to generate fault exception from scexception */
        public static FaultException<ScFault> GenerateFaultException(Exception ex)
        {
            // Never returns normally: every path throws. An existing FaultException<ScFault> is
            // rethrown as it is, so it is not wrapped twice.
            if (ex is FaultException<ScFault>)
                throw ex;

            if (ex is ScException)
            {
                ScException scex = (ScException)ex;
                // Uses the ScException's own Message as the fault reason, and copies its fields
                // into the ScFault detail.
                throw new FaultException<ScFault>(new ScFault(ex as ScException), scex.Message);
            }
            else
            {
                // Other exceptions first go through ScException(Exception), so HandleException
                // records type-specific data such as COM error codes before the fault is built.
                ScException fex = new ScException(ex);
                throw new FaultException<ScFault>(new ScFault(fex), fex.Message);
            }
        }

        protected int nErrorCode;
        protected ScResponse response;

        /// <summary>
        /// String fields start empty, so unset details serialize as "" rather than null; nErrorCode
        /// starts at 0.
        /// </summary>
        protected string strType = string.Empty;
        protected string strHelpLink = string.Empty;
        protected string strSource = string.Empty;
        protected string strResolution = string.Empty;
        protected string strDescription = string.Empty;
        protected string strStackTrace = string.Empty;
        protected string strDetail = string.Empty;
        protected string strMessage = string.Empty;
    }

    /// <summary>
    /// Message, StackTrace, HelpLink and Source are redeclared here, hiding the Exception members
    /// instead of overriding them. Code holding this object as Exception reads the base values (for
    /// example the text passed to base(...)), not these fields.
    /// </summary>
    public class ScException : Exception
    {
        public ScException()
        {
            // -1 marks an exception built without any error information.
            ErrorCode = -1;
            Message = string.Empty;
            Detail = string.Empty;
            StackTrace = string.Empty;
        }

        public ScException(int ErrorCode, string Message)
            : base(Message)
        {
            this.ErrorCode = ErrorCode;
            this.Message = Message;
        }

        public ScException(int ErrorCode, string Message, string StackTrace)
            : base(Message)
        {
            this.ErrorCode = ErrorCode;
            this.Message = Message;
            this.StackTrace = StackTrace;
        }

        public ScException(int ErrorCode, string Message, string Detail, string StackTrace)
            : base(Message)
        {
            this.ErrorCode = ErrorCode;
            this.Message = Message;
            this.Detail = Detail;
            this.StackTrace = StackTrace;
        }

        public ScException(string Message, ScResponse response)
            : base(Message)
        {
            this.Message = Message;
            // Carries an ScResponse, which ScFault(ScException) copies into the fault.
            this.response = response;
        }

        public ScException(string Message)
            : base(Message)
        {
            this.Message = Message;
        }

        /// <summary>
        /// Only the code is set; Message stays empty both here and in the base Exception's own
        /// text.
        /// </summary>
        public ScException(int ErrorCode)
        {
            this.ErrorCode = ErrorCode;
        }
        /// <summary>
        /// e must be non-null, since base(e.Message) reads it before HandleException runs.
        /// </summary>
        public ScException(System.Exception e)
            : base(e.Message)
        {
            HandleException(e);
        }

        public ScException(System.Exception e, string strMsg)
            : base(strMsg)
        {
            HandleException(e);
            // Puts the caller's text in front of the details copied from e. strMsg "Backup failed"
            // with an inner message of "Access denied" gives "Backup failed\nAccess denied".
            this.Message = strMsg + "\n" + this.Message;
        }
        
        /// <summary>
        /// Builds a readable summary. The error code is shown only with a non-empty Message and a
        /// non-zero code. Message "Clone failed", code 5, Detail "busy" and Resolution "Retry" give
        /// "Clone failed[Error Code: 5]\nDetails: busy\nResolution: Retry".
        /// </summary>
        public static string FormatException(ScException ex)
        {
            string strMessage = string.Empty;
            if (ex == null)
                return strMessage;

            if (!string.IsNullOrEmpty(ex.Message))
            {
                strMessage += ex.Message;
                if (ex.ErrorCode != 0)
                {
                    strMessage += "[Error Code: " + ex.ErrorCode.ToString() + "]";
                }
                strMessage += "\n";
            }
            string strDetails = string.Empty;
            if (!string.IsNullOrEmpty(ex.Description))
            {
                strDetails += ex.Description + "\n";
            }
            if (!string.IsNullOrEmpty(ex.Detail))
            {
                strDetails += ex.Detail + "\n";
            }
            if (!string.IsNullOrEmpty(strDetails))
                strMessage += "Details: " + strDetails ;
            if (!string.IsNullOrEmpty(ex.Resolution))
                strMessage +=  "Resolution: " + ex.Resolution ;

            return strMessage;
        }

        /// <summary>
        /// Check the type of the exception and initialize the 
        /// member parameters
        /// </summary>
        /// <param name="ex"></param>
        public void HandleException(System.Exception ex)
        {
            if (ex == null)
                return;

            // The order of these tests matters: FaultException derives from
            // CommunicationException, so testing the communication case first would take faults
            // down the wrong branch. Only the COM and ScException branches set ErrorCode.
            if (ex is FaultException)
            {
                FaultException faultException = ex as FaultException;
                this.HelpLink = faultException.HelpLink;
                this.Message = faultException.Message;
                this.Source = faultException.Source;
                this.StackTrace = faultException.StackTrace;
                this.Type = faultException.GetType().ToString();
                return ;

            }
            else if (ex is System.ServiceModel.CommunicationException)
            {
                System.ServiceModel.CommunicationException commException = ex as System.ServiceModel.CommunicationException;
                this.HelpLink = commException.HelpLink;
                this.Message = commException.Message;
                this.Source = commException.Source;
                this.StackTrace = commException.StackTrace;
                this.Type = commException.GetType().ToString();
                return;
            }
            else if (ex is System.Runtime.InteropServices.COMException)
            {
                System.Runtime.InteropServices.COMException comException = ex as System.Runtime.InteropServices.COMException;
                this.HelpLink = comException.HelpLink;
                this.Message = comException.Message;
                this.Source = comException.Source;
                this.StackTrace = comException.StackTrace;
                this.Type = comException.GetType().ToString();
                // For a COMException this is the HRESULT.
                this.ErrorCode = comException.ErrorCode;
                return;
            }
            else if (ex is ScException)
            {
                ScException exception = ex as ScException;
                this.HelpLink = exception.HelpLink;
                this.Message = exception.Message;
                this.Source = exception.Source;
                this.StackTrace = exception.StackTrace;
                this.Type = exception.GetType().ToString();
                this.Resolution = exception.Resolution;
                this.Description = exception.Description;
                this.Detail = exception.Detail;
                this.ErrorCode = exception.ErrorCode;
                return;
            }
            else if (ex is System.Management.ManagementException)
            {
                System.Management.ManagementException comException = ex as System.Management.ManagementException;
                this.HelpLink = comException.HelpLink;
                this.Message = comException.Message;
                this.Source = comException.Source;
                this.StackTrace = comException.StackTrace;
                this.Type = comException.GetType().ToString();

                // Adds the innermost exception's message in brackets. With no inner exception,
                // GetBaseException returns the same exception, so its own message appears twice.
                System.Exception ex1 = comException.GetBaseException();
                if(ex1 != null)
                {
                    this.Message += "\n[" + ex1.Message + "]\n";
                }
            }
            else
            {
                // Any other exception type leaves Type, ErrorCode and the Resolution, Description
                // and Detail strings unchanged.
                this.Message = ex.Message;
                this.Source = ex.Source;
                this.StackTrace = ex.StackTrace;
                this.HelpLink = ex.HelpLink;
            }
        }

        [DataMember]
        public string Type
        {
            get { return strType; }
            set { strType = value;}
        }

        [DataMember]
        public string HelpLink
        {
            get { return strHelpLink; }
            set { strHelpLink = value; }
        }

        [DataMember]
        public string Source
        {
            get { return strSource; }
            set { strSource= value;}
        }

        [DataMember]
        public string Resolution
        {
            get { return strResolution; }
            set { strResolution = value;}
        }

        [DataMember]
        public string Description
        {
            get { return strDescription; }
            set { strDescription = value;}
        }

        [DataMember]
        public string StackTrace
        {
            get { return strStackTrace; }
            set { strStackTrace = value;}
        }

        [DataMember]
        public string Detail
        {
            get { return strDetail; }
            set { strDetail = value; }
        }

        [DataMember]
        public string Message
        {
            get { return strMessage; }
            set { strMessage = value;}
        }

        [DataMember]
        public int ErrorCode
        {
            get { return nErrorCode; }
            set { nErrorCode = value;}
        }

        [DataMember]
        public ScResponse Response
        {
            get { return response; }
            set { response = value; }
        }

        /// <summary>
        /// Left at 0 by constructors that do not take a code, while the parameterless constructor
        /// sets -1.
        /// </summary>
        protected int nErrorCode;
        protected ScResponse response;

        protected string strType = string.Empty;
        protected string strHelpLink = string.Empty;
        protected string strSource = string.Empty;
        protected string strResolution = string.Empty;
        protected string strDescription = string.Empty;
        protected string strStackTrace = string.Empty;
        protected string strDetail = string.Empty;
        protected string strMessage = string.Empty;
    }
    #endregion

    #region scresult

    [DataContract]
    public class SCResult
    {
        /// <summary>
        /// Both fields are serialized directly. A non-empty message is what marks the result as
        /// failed.
        /// </summary>
        [DataMember]
        public string _message = string.Empty;
        [DataMember]
        public int _errorCode;

        public SCResult()
        {
            _message = "";
            _errorCode = 0;
        }

        public SCResult(string _message, int _errorCode)
        {
            this._message = _message;
            this._errorCode = _errorCode;
        }

        public SCResult(string _message)
        {
            this._message = _message;
        }

        public SCResult(int _errorCode)
        {
            this._errorCode = _errorCode;
        }

        /// <summary>
        /// Keeps only the message; _errorCode stays 0.
        /// </summary>
        public SCResult(System.Exception e)
        {
            _message = e.Message;
        }

        /// <summary>
        /// C# picks this overload over the Exception one whenever the argument's static type is
        /// COMException, so the COM error code is kept.
        /// </summary>
        public SCResult(System.Runtime.InteropServices.COMException e)
        {
            _message = e.Message;
            _errorCode = e.ErrorCode;
        }

        /// <summary>
        /// \brief Returns true if an error is present on the SCResult object.
        /// </summary>
        public bool Failed()
        {
            // Reads the message only: SCResult(5) reports no failure, while SCResult("x") does.
            return _message.Length > 0;
        }

        /// <summary>
        /// Throws a plain Exception if the message is non-empty or the code is positive. ("", -1)
        /// passes, while ("", 3) throws with an empty message.
        /// </summary>
        public static void CheckSCResult(SCResult sd)
        {
            bool bSuccessfull = true;

            if (sd._message != "")
                bSuccessfull = false;

            if (sd._errorCode > 0)
                bSuccessfull = false;

            if (!bSuccessfull)
                throw new System.Exception(sd._message);
        }
    }
    #endregion
    #region sc event name
    /// <summary>
    /// for logging purposes
    /// </summary>
    public static class ScEventName
    {
        /// <summary>
        /// The source and the log share one name.
        /// </summary>
        public static string EventSource = "SnapMgrServiceHost";
        public static string EventLogName = "SnapMgrServiceHost";
    }

    #endregion

    #region eventlogmessage
    public class EventLogMsgConstants
    {
        /* SC Category constants */
        public const uint CAT_SC_SVCEVENT_GENERIC                   = 2;
        /// <summary>
        /// Category ids and message ids are separate sets; each constant is used by its value, so
        /// its name, not its position, identifies it.
        /// </summary>
        public const uint CAT_SC_SVCEVENT_LIST_STORAGE              = 3;
        public const uint CAT_SC_SVCEVENT_NEW_STORAGE               = 4;
        public const uint CAT_SC_SVCEVENT_CONNECT_STORAGE           = 5;
        public const uint CAT_SC_SVCEVENT_DISCONNECT_STORAGE        = 6;
        public const uint CAT_SC_SVCEVENT_REMOVESTORAGE             = 7;
        public const uint CAT_SMHV_SVCEVENT_CLONE_STORAGE           = 8;
        /* SC Message constants */
        public const uint MSG_SC_NEW_STORAGE_START                  = 101;
        public const uint MSG_SC_NEW_STORAGE_COMPLETED              = 103;
        public const uint MSG_SC_NEW_STORAGE_FAILED                 = 102;
        public const uint MSG_SC_LIST_STORAGE_FAILED                = 100;
    }
    #endregion /* event log message */

    #region lbaclone
    /* Used by the external services */
    [DataContract]
    public class LBARangeCloneInput
    {
        /// <summary>
        /// Three unsigned 64-bit block values carried as a data contract; nothing here checks them
        /// against each other.
        /// </summary>
        [DataMember]
        public UInt64 nBlockCount;
        [DataMember]
        public UInt64 nSrcBlockNumber;
        [DataMember]
        public UInt64 nDestinationBlockNumber;
    }
    #endregion

    #endregion /* Datacontract */
}
