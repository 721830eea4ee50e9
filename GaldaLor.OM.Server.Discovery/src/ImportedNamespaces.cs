// Namespaces that files of this part import but that hold nothing they use.
namespace GaldaLor.OM.Library.WMI { internal static class NamespaceMarker { } }
