/*
 * The class adds no elements of its own to the iscsi-target-alias-clear-alias request.
 */
namespace GaldaLor.Ontapi.Filer.Iscsi;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("iscsi-target-alias-clear-alias")]
public class IscsiTargetAliasClearAlias : NaApi<IscsiTargetAliasClearAliasResult> {
}
