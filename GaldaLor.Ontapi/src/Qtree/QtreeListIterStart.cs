/*
 * The class adds no elements to the qtree-list-iter-start request and expects
 * QtreeListIterStartResult back.
 */
namespace GaldaLor.Ontapi.Filer.Qtree;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("qtree-list-iter-start")]
public class QtreeListIterStart : NaApi<QtreeListIterStartResult> {
}
