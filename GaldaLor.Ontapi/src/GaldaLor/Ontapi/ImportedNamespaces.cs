// Namespaces that files of this product import but that hold nothing the code uses
// (GaldaLor.Ontapi's Igroup/IgroupTypes.cs, Nfs/NfsTypes.cs, Snapvault/Ontapi.cs; the monitoring,
// MetroCluster and SystemCenter libraries).
// A namespace only exists for another assembly when it holds a type, so each gets an empty one.
namespace GaldaLor.Ontapi.Filer.Types { internal static class NamespaceMarker { } }
namespace GaldaLor.Ontapi.Filer.Nfsv3 { internal static class NamespaceMarker { } }
namespace GaldaLor.Exceptions { internal static class NamespaceMarker { } }
namespace GaldaLor.Ontapi.Filer.C { internal static class NamespaceMarker { } }
namespace GaldaLor.Ontapi.Filer.C.Executor { internal static class NamespaceMarker { } }
namespace GaldaLor.Ontapi.Filer.C.LunUtils { internal static class NamespaceMarker { } }
namespace GaldaLor.Ontapi.File { internal static class NamespaceMarker { } }
namespace GaldaLor.Ontapi.Filer.Aggregate { internal static class NamespaceMarker { } }
namespace GaldaLor.Ontapi.Filer.Cluster { internal static class NamespaceMarker { } }
namespace GaldaLor.Ontapi.Filer.Snap { internal static class NamespaceMarker { } }
namespace GaldaLor.Ontapi.Filer.Initiator { internal static class NamespaceMarker { } }
namespace GaldaLor.Ontapi.Filer.Replication { internal static class NamespaceMarker { } }
namespace GaldaLor.Ontapi.Filer.Fans { internal static class NamespaceMarker { } }
namespace GaldaLor.Ontapi.Filer.Controller { internal static class NamespaceMarker { } }
namespace Ontap.FasSystem { internal static class NamespaceMarker { } }
