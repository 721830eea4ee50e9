// Namespaces that the files of GaldaLor.SystemCenter import but that supply nothing they use: declared
// here so that those using lines stand.
namespace SCCore { }
namespace SCConstants { }
namespace SCCloningCore { }
namespace SCCloningContracts { }
namespace SCProvisioningCore { }
namespace SCProvisioningContracts { }
namespace SCDiscoveryCore { }
namespace SCDiscoveryContracts { }
namespace SubLUNCloneHelper { }
namespace Ontap { }
namespace GaldaLor.SystemCenter.ServiceProxy { }
namespace GaldaLor.SystemCenter.ServiceLayer { }
namespace GaldaLor.SystemCenter.CommonHelper { }
namespace GaldaLor.SystemCenter.Security { }
namespace GaldaLor.SystemCenter.Diagnostics { }
namespace GaldaLor.Host.Management.DataContractTypes { }
namespace GaldaLor.Ontapi.File { }
namespace GaldaLor.Ontapi.Filer.C.LunUtils { }
namespace GaldaLor.Ontapi.Filer.C.Executor { }
namespace Microsoft.VirtualManager.TM.Remoting { }
namespace Microsoft.VirtualManager.SystemContracts { }
namespace Microsoft.Hosting.SystemCenter.Cloning { }
