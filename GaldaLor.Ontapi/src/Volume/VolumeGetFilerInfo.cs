/*
 * Request for volume-get-filer-info, which takes no parameters.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Volume {
    [XmlRoot("volume-get-filer-info")]
    public class VolumeGetFilerInfo : NaApi<VolumeGetFilerInfoResult> {
    }
}
