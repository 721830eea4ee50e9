using System;
using System.Management;

namespace GaldaLor.OM.Server.Utility
{
	/// <summary>
	/// WMI queries of the disk discovery (Windows only).
	/// </summary>
	public static class WmiUtilsClass
	{
		/// <summary>
		/// WQL texts used with RunWmiQueryCollection.
		/// </summary>
		public static class Queries
		{
			/// <summary>
			/// The disks whose model names the product's LUNs (DeviceId and Index of each).
			/// </summary>
			public const string GetGaldaLorDisks = "SELECT DeviceId, Index FROM Win32_DiskDrive WHERE Model LIKE 'GALDALOR %'";
		}

		/// <summary>
		/// Runs a WQL query in scope (connecting it first) and returns what it finds.
		/// </summary>
		public static ManagementObjectCollection RunWmiQueryCollection(string wql, ManagementScope scope)
		{
			if (!scope.IsConnected)
			{
				scope.Connect();
			}
			using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, new ObjectQuery(wql)))
			{
				return searcher.Get();
			}
		}
	}
}
