/*
 * Declares the request type whose XML root is cifs-setup-create-group-file, paired with a result
 * type that holds no fields.
 */
using System.Xml.Serialization;
namespace GaldaLor.Ontapi.Filer.Cifs
{
    [XmlRoot("cifs-setup-create-group-file")]
    public class CifsSetupCreateGroupFile : NaApi<CifsSetupCreateGroupFileResult>
    {
    }
    [XmlRoot("results")]
    public class CifsSetupCreateGroupFileResult : ApiResult
    {
    }
}
