// Namespaces that files of this part import but that hold nothing they use.
namespace GaldaLor.OM.Server.Utilities { internal static class NamespaceMarker { } }
