/*
 * Reply to lun-create-from-file, giving the size that was actually used.
 */
using System;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Lun73 {
    [XmlRoot("results")]    public class LunCreateFromFileResult : ApiResult {
        private decimal? ActualSizeField;
        [XmlElement("actual-size")]
        [Required]
        [Range(0d, 9.22337203685478E+18d)]
        public Nullable<decimal> ActualSize {
            get {
                return ActualSizeField;
            }
            set {
                ActualSizeField = value;
            }
        }
    }
}
