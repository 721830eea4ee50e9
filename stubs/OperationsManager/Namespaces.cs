// Stands in for the Operations Manager SDK and management server: namespaces that the product's
// code only imports. Each needs to exist; none of their types are called.
namespace Microsoft.EnterpriseManagement.Subscriptions { internal static class NamespaceMarker { } }
namespace Microsoft.EnterpriseManagement.Internal { internal static class NamespaceMarker { } }
namespace Microsoft.EnterpriseManagement.Internal.SystemCenter { internal static class NamespaceMarker { } }
namespace Microsoft.EnterpriseManagement.Internal.OperationsManager { internal static class NamespaceMarker { } }
namespace Microsoft.EnterpriseManagement.ManagementPacks { internal static class NamespaceMarker { } }
namespace Microsoft.EnterpriseManagement.ManagementPacks.Design { internal static class NamespaceMarker { } }
namespace Microsoft.EnterpriseManagement.Discovery { internal static class NamespaceMarker { } }
namespace Microsoft.EnterpriseManagement.OperationsManager { internal static class NamespaceMarker { } }
namespace Microsoft.EnterpriseManagement.OperationsManager.Common { internal static class NamespaceMarker { } }
namespace Microsoft.EnterpriseManagement.OperationsManager.Administration { internal static class NamespaceMarker { } }
namespace Microsoft.EnterpriseManagement.ManagementGroups { internal static class NamespaceMarker { } }
namespace Microsoft.EnterpriseManagement.ConsoleFramework { internal static class NamespaceMarker { } }
namespace Microsoft.EnterpriseManagement.EntityChanges { internal static class NamespaceMarker { } }
namespace Microsoft.EnterpriseManagement.Configuration.Design { internal static class NamespaceMarker { } }
namespace Microsoft.EnterpriseManagement.Configuration.IO { internal static class NamespaceMarker { } }
