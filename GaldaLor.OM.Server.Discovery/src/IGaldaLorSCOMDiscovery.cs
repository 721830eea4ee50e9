/*
 * Declares a COM-visible interface with a fixed GUID and two discovery entry points; each takes a
 * management server name and reports success as a bool.
 */
using System;
using System.Management;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Principal;

using GaldaLor.OM.Server.Utility;

namespace GaldaLor.OM.Server.Discovery
{
	[ComVisible(true)]
	[Guid("1ED98957-0671-4f75-87FA-F3FAAAA7C6A2")]
	public interface IGaldaLorSCOMDiscovery
	{
		bool DoDiscovery(int discoveryType, string managementServerName);
		bool DoSCVMMProDiscovery(string managementServerName);
	}
}
