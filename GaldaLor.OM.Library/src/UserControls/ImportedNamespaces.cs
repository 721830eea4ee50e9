// The credentials manager (GaldaLor.OM.Management.Controller.Credentials) imports these three namespaces (CredentialsTable.cs,
// CredentialsManagerDialog.cs) without using a type from them. A namespace exists for a
// using directive only through a type in it, so each holds one empty internal class.
namespace GaldaLor.OM.Library.Dialogs
{
    internal static class NamespaceDoc { }
}

namespace GaldaLor.OM.Library.UserControls.Table
{
    internal static class NamespaceDoc { }
}

namespace GaldaLor.OM.Library.UserControls.MessageBox
{
    internal static class NamespaceDoc { }
}
