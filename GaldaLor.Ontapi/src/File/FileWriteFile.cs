namespace GaldaLor.Ontapi.Filer.File {
    using System;
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///This API writes the contents of the specified file.</summary>
    [XmlRoot("file-write-file")]
    public class FileWriteFile : NaApi<FileWriteFileResult> {
        
        /// <summary>
        /// Hex encoded, so every byte of content takes two characters. For example, 3 bytes become
        /// 6 characters.
        /// </summary>
        private string DataField;
        
        /// <summary>
        /// Required. It is a long so that offsets past 2 GB can be expressed.
        /// </summary>
        private Nullable<long> OffsetField;
        
        private Nullable<bool> OverwriteField;
        
        /// <summary>
        /// The serializer reads this flag to decide whether to emit overwrite. The property setter
        /// sets it, so assigning null still writes the element.
        /// </summary>
        [XmlIgnore()]
        public bool OverwriteSpecified;
        
        private string PathField;
        
        /// <summary>
        ///Hex encoded data for the contents of the file to be created or overwritten.</summary>
        [XmlElement("data")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Data {
            get {
                return this.DataField;
            }
            set {
                this.DataField = value;
            }
        }

        /// <summary>
        ///Starting point in the file from where the write should take place.</summary>
        [XmlElement("offset")]
        [GaldaLor.Ontapi.Validate.Required]
        public Nullable<long> Offset {
            get {
                return this.OffsetField;
            }
            set {
                this.OffsetField = value;
            }
        }
        
        /// <summary>
        ///An optional flag that indicates that the specified file
        ///                     should be overwritten if it already exists.
        ///</summary>
        [XmlElement("overwrite")]
        public Nullable<bool> Overwrite {
            get {
                return this.OverwriteField;
            }
            set {
                this.OverwriteField = value;
                // Keeps the Specified flag in step with any assignment, including null.
                this.OverwriteSpecified = true;
            }
        }
        
        /// <summary>
        ///Path and file name of file; This path should match the form /vol/volume-path.    volume-path is any valid file and directory name.  This API can be used to write only &lt; 16 MB of data.</summary>
        [XmlElement("path")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Path {
            get {
                return this.PathField;
            }
            set {
                this.PathField = value;
            }
        }

    }
    /// <summary>
    ///Result object for file-write-file</summary>
    [XmlRoot("results")]
    public class FileWriteFileResult : ApiResult {
        
        /// <summary>
        /// The file length after the write, which need not equal offset plus data length.
        /// </summary>
        private Nullable<long> LengthField;
        
        /// <summary>
        ///Total file length after write operation</summary>
        [XmlElement("length")]
        [GaldaLor.Ontapi.Validate.Required]
        public Nullable<long> Length {
            get {
                return this.LengthField;
            }
            set {
                this.LengthField = value;
            }
        }
    }
}
