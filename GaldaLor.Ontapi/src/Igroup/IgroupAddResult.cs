/*
 * Empty results element for igroup-add; the class adds nothing to ApiResult.
 */
namespace GaldaLor.Ontapi.Filer.Igroup;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("results")]
public class IgroupAddResult : ApiResult {
}
