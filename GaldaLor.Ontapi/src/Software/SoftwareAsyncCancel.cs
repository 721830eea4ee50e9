/*
 * Request for software-async-cancel, which takes no parameters.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Software {
    [XmlRoot("software-async-cancel")]
    public class SoftwareAsyncCancel : NaApi<SoftwareAsyncCancelResult> {
    }
}
