/*
 * Describes existing locks in a lock-status-info element, with one optional child object for each
 * of CIFS, NFSv4, NLM and PFS locks. None of these is marked Required, so a record may carry any
 * subset of them. BreakError, declared alongside, wraps a single required err string that gives
 * why breaking a lock failed. Both types are plain serializable holders whose properties store and
 * return their backing fields unchanged.
 */
namespace GaldaLor.Ontapi.Filer.Lock {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    
    
    /// <summary>
    ///Detailed information about existing locks.</summary>
    [System.Xml.Serialization.XmlRoot("lock-status-info")]
    public class LockStatusInfo : NaSerializable {
        
        /// <summary>
        /// Each of the four lock fields stays null unless its element appears in the XML or a
        /// caller assigns it.
        /// </summary>
        private CifsLock CifsLockField;
        
        private Nfsv4Lock Nfsv4LockField;
        
        private NlmLock NlmLockField;
        
        private PfsLock PfsLockField;
        
        /// <summary>
        ///information related to the CIFS locks.</summary>
        [System.Xml.Serialization.XmlElementAttribute("cifs-lock")]
        public CifsLock CifsLock {
            get {
                return this.CifsLockField;
            }
            set {
                this.CifsLockField = value;
            }
        }
        
        /// <summary>
        ///information related to the NFSv4 locks.</summary>
        [System.Xml.Serialization.XmlElementAttribute("nfsv4-lock")]
        public Nfsv4Lock Nfsv4Lock {
            get {
                return this.Nfsv4LockField;
            }
            set {
                this.Nfsv4LockField = value;
            }
        }
        
        /// <summary>
        ///information related to the NLM locks.</summary>
        [System.Xml.Serialization.XmlElementAttribute("nlm-lock")]
        public NlmLock NlmLock {
            get {
                return this.NlmLockField;
            }
            set {
                this.NlmLockField = value;
            }
        }
        
        /// <summary>
        /// Maps the pfs-lock element, and its getter and setter do no conversion, like the other
        /// three lock properties.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pfs-lock")]
        public PfsLock PfsLock {
            get {
                return this.PfsLockField;
            }
            set {
                this.PfsLockField = value;
            }
        }
    }
    /// <summary>
    ///Error reasons for breaking a lock.</summary>
    [System.Xml.Serialization.XmlRoot("break-error")]
    public class BreakError : NaSerializable {
        
        private string ErrField;
        
        /// <summary>
        ///Error in breaking a lock.</summary>
        [System.Xml.Serialization.XmlElementAttribute("err")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Err {
            get {
                return this.ErrField;
            }
            set {
                this.ErrField = value;
            }
        }
    }
}
