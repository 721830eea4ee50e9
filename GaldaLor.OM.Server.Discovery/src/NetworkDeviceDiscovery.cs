/*
 * Runs discovery of controllers in an Operations Manager management group, driven by event log
 * entries. CheckRecentNetworkDevices finds network devices on one management server changed within
 * the last hour and writes their addresses into a single event. TriggerDiscovery later receives an
 * event's ID and text and picks a handler by ID. Each handler connects to the management group,
 * parses IP addresses from the text with one of the three Parse methods, and matches them to
 * monitoring objects. Matched controllers go to CommitDeepDiscoveredItems, which runs deep
 * discovery and commits the result through a connector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Administration;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Discovery;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Net;
using System.Reflection;
using log4net;
using GaldaLor.OM.Library.WMI;
using GaldaLor.OM.Library;
using GaldaLor.OM.Server.Utility;

namespace GaldaLor.OM.Server.Discovery
{
	/// <summary>
	/// Network Device Discovery class.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("49462912-4E2F-4888-8DCC-10B8D361E8A6"),
	System.Runtime.InteropServices.ComVisible(true)]
	public class NetworkDeviceDiscovery
	{
		/// <summary>
		/// One logger for all instances, named after this class.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private System.Resources.ResourceManager xlatRM;
		/// <summary>
		/// Event log that CheckRecentNetworkDevices writes its device list to.
		/// </summary>
		private EventLog eventLog;

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkDeviceDiscovery"/> class.
		/// </summary>
		public NetworkDeviceDiscovery()
		{
			// Each instance sets up logging, a resource manager over this assembly's discovery
			// resources, and the event log used by CheckRecentNetworkDevices.
			LoggerUtilsClass.InitializeLog4Net("disc");
			this.xlatRM = new System.Resources.ResourceManager("GaldaLor.OM.Server.Discovery.DiscoveryLibraryResources", this.GetType().Assembly);
			eventLog = GaldaLor.OM.Library.EventLog.Events.GetEventLog();
		}

		#endregion

		/// <summary>
		/// Returns false if the connection fails or the server name does not match exactly one
		/// management server; otherwise lists the server's remotely managed devices, keeps those
		/// modified in the last hour, and returns true whether or not any were found.
		/// </summary>
		public bool CheckRecentNetworkDevices(string managementServerName)
		{
			ManagementGroup mgtGroup = null;
			log.Info(string.Format(DiscoveryLibraryResources.checkingRecentNetworkDevices, managementServerName));
			log.Debug(string.Format(DiscoveryLibraryResources.recentNetworkDevicesConnectingToMgtGroup, managementServerName));
			try
			{
				mgtGroup = SCOMUtilsClass.ConnectToManagementGroup(managementServerName);
			}
			catch (Exception e)
			{
				log.Error(DiscoveryLibraryResources.failedRecentNetworkDevicesConnectMgtGroup, e);
				return false;
			}

			ManagementGroupAdministration mgtGroupAdmin = mgtGroup.GetAdministration();
			// Single quotes are doubled so the name stays one quoted literal in the criteria, e.g.
			// a'b becomes Name = 'a''b'; a null name becomes an empty string.
			ManagementServerCriteria criteria = new ManagementServerCriteria("Name = '" + (managementServerName ?? string.Empty).Replace("'", "''") + "'");
			ReadOnlyCollection<ManagementServer> mgtServers = mgtGroupAdmin.GetManagementServers(criteria);

			// Exactly one match is required, so mgtServers[0] below is the only candidate.
			if (mgtServers.Count() == 0)
			{
				log.Error(DiscoveryLibraryResources.failedFindManagementServer);
				return false;
			}
			if (mgtServers.Count() > 1)
			{
				log.Error(String.Format(DiscoveryLibraryResources.foundMultipleManagementServers, managementServerName));
				return false;
			}

			// Get recent network devices
			List<string> ipAddresses = new List<string>();
			ReadOnlyCollection<RemotelyManagedDevice> netDevices = ((ComputerHealthService)mgtServers[0]).GetRemotelyManagedDevices();
			// The TimeSpan is 3600 seconds, one hour back from the current UTC time: at 12:00 UTC
			// a device modified at 11:30 is kept, one modified at 10:59 is not.
			DateTime recentDate = DateTime.UtcNow - (new TimeSpan(0, 0, (int)3600));
			foreach (RemotelyManagedDevice device in netDevices)
			{
				if (device.LastModified > recentDate)
				{
					ipAddresses.Add(device.IPAddress);
				}
			}
			// Log recent network devices
			if (ipAddresses.Count > 0)
			{
				// The header is the first line and each address follows on its own line;
				// ParseIPAddressesRecentNetworkDevices reads this shape back by dropping the first
				// line.
				string logString = string.Format(DiscoveryLibraryResources.logRecentNetworkDevicesHeader + Environment.NewLine + "{0}", string.Join(Environment.NewLine, ipAddresses.ToArray()));
				// Event ID 1050 is the one that TriggerDiscovery routes to
				// TriggerRecentNetworkDevicesDiscover.
				eventLog.WriteEntry(logString, EventLogEntryType.Information, (int)GaldaLor.OM.Library.EventLog.Events.FilerEventID.RECENT_NETWORK_DEVICE, (short)GaldaLor.OM.Library.EventLog.Events.EventCategory.FILER);
			}
			else
			{
				// The 3600 passed here is the same one-hour window in seconds.
				log.Debug(string.Format(DiscoveryLibraryResources.logNoRecentNetworkDevices, 3600));
			}
			return true;
		}
		
		/// <summary>
		/// Both strings are trimmed, then the event ID is parsed and matched to one of three
		/// handlers; an unknown or non-numeric ID is logged and returns false.
		/// </summary>
		public bool TriggerDiscovery(string managementServerName, string eventDescription, string eventID)
		{
			eventDescription = eventDescription.Trim();
			eventID = eventID.Trim();

			int eventIDNum = 0;

			if (int.TryParse(eventID, out eventIDNum))
			{
				switch (eventIDNum)
				{
					case (int)GaldaLor.OM.Library.EventLog.Events.FilerEventID.FILER_ADD_OK:
						return this.TriggerAddControllerDiscover(managementServerName, eventDescription);
					case (int)GaldaLor.OM.Library.EventLog.Events.FilerEventID.FILER_CREDENTIALS_OK:
						return this.TriggerCredentialsControllersDiscover(managementServerName, eventDescription);
					case (int)GaldaLor.OM.Library.EventLog.Events.FilerEventID.RECENT_NETWORK_DEVICE:
						return this.TriggerRecentNetworkDevicesDiscover(managementServerName, eventDescription);
					default:
						log.Error(String.Format(DiscoveryLibraryResources.invaildTriggerDiscoveryMethodCalled, eventID));
						return false;
				}
			}
			else
			{
				log.Error(string.Format(DiscoveryLibraryResources.failedParseTriggerEventID, eventID));
				return false;
			}
		}

		/// <summary>
		/// Deep-discovers every controller whose address the credentials event lists; returns false
		/// if the connection fails, no address parses, or any controller fails.
		/// </summary>
		public bool TriggerCredentialsControllersDiscover(string managementServerName, string eventDescription)
		{
			ManagementGroup mgtGroup = null;
			log.Info(string.Format(DiscoveryLibraryResources.deepDiscoverCall, managementServerName));
			log.Debug(string.Format(DiscoveryLibraryResources.deepDiscoverCallConnectingToMgtGroup, managementServerName));
			try
			{
				mgtGroup = SCOMUtilsClass.ConnectToManagementGroup(managementServerName);
			}
			catch (Exception e)
			{
				log.Error(DiscoveryLibraryResources.failedDeepDiscoverConnectMgtGroup, e);
				return false;
			}
			// Deep Discover Controllers

			List<IPAddress> ipAddresses = ParseIPAddressesControllersWithNewCredentials(eventDescription);
			// The parser returns null when the text has one line or less, and an empty list when
			// every line fails to parse; both end here.
			if (ipAddresses == null || ipAddresses.Count == 0)
			{
				log.Error(string.Format(DiscoveryLibraryResources.failedParseIPEventDescription, eventDescription));
				return false;
			}

			bool hasFailed = false;

			// Every address is tried even after a failure, so one bad controller does not stop the
			// rest.
			foreach (IPAddress controllerIP in ipAddresses)
			{
				bool succeeded = DeepDiscoverController(managementServerName, mgtGroup, controllerIP);
				if (!succeeded)
				{
					hasFailed = true;
				}
			}

			if (hasFailed)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Shallow-discovers network devices named in a recent-devices event, then deep-discovers
		/// and commits each new supported one.
		/// </summary>
		public bool TriggerRecentNetworkDevicesDiscover(string managementServerName, string eventDescription)
		{
			ManagementGroup mgtGroup = null;
			log.Info(string.Format(DiscoveryLibraryResources.shallowDiscoverCall, managementServerName));
			log.Debug(string.Format(DiscoveryLibraryResources.shallowDiscoverCallConnectingToMgtGroup, managementServerName));
			try
			{
				mgtGroup = SCOMUtilsClass.ConnectToManagementGroup(managementServerName);
			}
			catch (Exception e)
			{
				log.Error(DiscoveryLibraryResources.failedShallowDiscoverConnectMgtGroup, e);
				return false;
			}

			// Shallow Discover Recent Network Devices

			List<IPAddress> ipAddresses = ParseIPAddressesRecentNetworkDevices(eventDescription);
			// The parser returns an empty list, never null, so only the count is checked.
			if (ipAddresses.Count == 0)
			{
				log.Error(string.Format(DiscoveryLibraryResources.failedParseIPEventDescription, eventDescription));
				return false;
			}

			bool hasFailed = false;

			foreach (IPAddress controllerIP in ipAddresses)
			{
				// Network devices are looked up by exact match on their IPAddress property against
				// the address's string form.
				MonitoringObjectCriteria networkDeviceCriteria = new MonitoringObjectCriteria("IPAddress = '" + controllerIP.ToString() + "'", Library.Generated.NetworkDevice.MicrosoftSystemCenterNetworkDevice.GetMonitoringClass(mgtGroup));

				List<Library.Generated.NetworkDevice.MicrosoftSystemCenterNetworkDevice> netDevices = Library.Generated.NetworkDevice.MicrosoftSystemCenterNetworkDevice.GetGeneratedObjects(mgtGroup, networkDeviceCriteria);
				IList<Library.Generated.NetworkDevice.MicrosoftSystemCenterNetworkDevice> allDevices = Library.Generated.NetworkDevice.MicrosoftSystemCenterNetworkDevice.GetGeneratedObjects(mgtGroup);

				// not matches any network devices
				if (netDevices.Count() == 0)
				{
					log.Error(String.Format(DiscoveryLibraryResources.failedFindNetworkDevice, controllerIP.ToString()));
					return false;
				}
				if (netDevices.Count() > 1)
				{
					log.Error(String.Format(DiscoveryLibraryResources.foundMultipleNetworkDevices, controllerIP.ToString()));
					return false;
				}

				Library.Generated.NetworkDevice.MicrosoftSystemCenterNetworkDevice device = netDevices[0];

				// Devices that are unsupported or already have a controller are skipped without
				// counting as a failure.
				if (this.IsSupportedAndUndiscovered(device, mgtGroup))
				{
					// Shallow discovery builds a controller object from the device, which is then
					// committed with its deep-discovered items.
					Library.Generated.DataONTAP.Controller shallowDiscoveredController = ControllerDiscovery.ShallowDiscovery(device, mgtGroup);
					try
					{
						this.CommitDeepDiscoveredItems(managementServerName, mgtGroup, shallowDiscoveredController);
					}
					catch (Exception e)
					{
						log.Error(String.Format(DiscoveryLibraryResources.failedDeepDiscovery, device.MC_IPAddress), e);
						hasFailed = true;
					}
				}
			}

			if (hasFailed)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Handles an event for one newly added controller: parses its single address and
		/// deep-discovers it.
		/// </summary>
		public bool TriggerAddControllerDiscover(string managementServerName, string eventDescription)
		{
			ManagementGroup mgtGroup = null;
			log.Info(string.Format(DiscoveryLibraryResources.shallowDiscoverCall, managementServerName));
			log.Debug(string.Format(DiscoveryLibraryResources.shallowDiscoverCallConnectingToMgtGroup, managementServerName));
			try
			{
				mgtGroup = SCOMUtilsClass.ConnectToManagementGroup(managementServerName);
			}
			catch (Exception e)
			{
				log.Error(DiscoveryLibraryResources.failedShallowDiscoverConnectMgtGroup, e);
				return false;
			}

			IPAddress ipAddress = ParseIPAddressesNewAddedControllers(eventDescription);

			if (ipAddress == null)
			{
				log.Error(string.Format(DiscoveryLibraryResources.failedParseEventDescription, eventDescription));
				return false;
			}

			return DeepDiscoverController(managementServerName, mgtGroup, ipAddress);
		}

		/// <summary>
		/// True only when the device's system OID is one of two listed values and no controller
		/// object exists yet for its address.
		/// </summary>
		private bool IsSupportedAndUndiscovered(Library.Generated.NetworkDevice.MicrosoftSystemCenterNetworkDevice device, ManagementGroup mgtGroup)
		{
			if (device.MC_SystemOID.Equals("1.3.6.1.4.1.789.2.1") || device.MC_SystemOID.Equals("1.3.6.1.4.1.789.2.3"))
			{
				try
				{
					// The lookup's result is unused; any exception it throws is taken to mean no
					// controller exists, so the device counts as undiscovered.
					GaldaLor.OM.Library.SCOM.ControllerUtils.GetSCOMController(mgtGroup, IPAddress.Parse(device.MC_IPAddress));
				}
				catch (Exception e)
				{
					log.Debug(e.Message);
					return true;
				}
				return false;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Finds the already-discovered controller whose ipAddress property matches, requires
		/// exactly one, and commits its deep discovery; any exception is logged and yields false.
		/// </summary>
		private bool DeepDiscoverController(string managementServerName, ManagementGroup managementGroup, IPAddress controllerIP)
		{
			// The controller class's property is spelled ipAddress, unlike the IPAddress property
			// on network devices.
			MonitoringObjectCriteria controllerCriteria = new MonitoringObjectCriteria("ipAddress = '" + controllerIP.ToString() + "'", Library.Generated.DataONTAP.Controller.GetMonitoringClass(managementGroup));
			IList<Library.Generated.DataONTAP.Controller> controllers = Library.Generated.DataONTAP.Controller.GetGeneratedObjects(managementGroup, controllerCriteria);

			// not matches any controllers
			if (controllers.Count() == 0)
			{
				log.Error(String.Format(DiscoveryLibraryResources.failedFindController, controllerIP.ToString()));
				return false;
			}
			if (controllers.Count() > 1)
			{
				log.Error(String.Format(DiscoveryLibraryResources.foundMultipleControllers, controllerIP.ToString()));
				return false;
			}

			Library.Generated.DataONTAP.Controller shallowDiscoveredController = controllers[0];
			try
			{
				this.CommitDeepDiscoveredItems(managementServerName, managementGroup, shallowDiscoveredController);

				return true;
			}
			catch (Exception e)
			{
				log.Error(String.Format(DiscoveryLibraryResources.failedDeepDiscovery, shallowDiscoveredController.MC_IpAddress), e);
				return false;
			}
		}

		/// <summary>
		/// Exceptions from deep discovery or the commit are not caught here; every caller wraps
		/// this call and logs them.
		/// </summary>
		private void CommitDeepDiscoveredItems(string managementServerName, ManagementGroup managementGroup, Library.Generated.DataONTAP.Controller shallowController)
		{
			MonitoringConnector connector = SCOMUtilsClass.CreateConnector(managementGroup);
			IncrementalMonitoringDiscoveryData data = new IncrementalMonitoringDiscoveryData();

			// Every object returned by deep discovery goes into one incremental data set,
			// committed together below.
			IList<CustomMonitoringObject> deepDiscoveredObjects = ControllerDiscovery.DeepDiscovery(shallowController, managementGroup, managementServerName);

			foreach (CustomMonitoringObject controller in deepDiscoveredObjects)
			{
				data.Add(controller);
			}

			data.Commit(connector);
		}

		/// <summary>
		/// Drops the first line as a header and reads each later line as a label and an address
		/// separated by colons.
		/// </summary>
		public List<IPAddress> ParseIPAddressesControllersWithNewCredentials(string eventDescription)
		{
			eventDescription = eventDescription.Trim();
			// Lines end in a real line break (as the Credentials Manager writes them) or in the
			// two characters backslash and n (a description passed on one line).
			string[] line_splitters = { @"\n", "\r\n", "\n" };
			List<string> lines = new List<string>(eventDescription.Split(line_splitters, StringSplitOptions.RemoveEmptyEntries));
			List<IPAddress> ipAddresses = new List<IPAddress>();

			// One line or less means no address lines, so null is returned.
			if (lines.Count <= 1)
			{
				log.Error(String.Format(DiscoveryLibraryResources.failedParseIPEventDescription, eventDescription));
				return null;
			}
			lines.RemoveAt(0);
			foreach (string s in lines)
			{
				try
				{
					char[] splitter = { ':' };
					string[] ipLine = s.Trim().Split(splitter, StringSplitOptions.RemoveEmptyEntries);
					ipAddresses.Add(IPAddress.Parse(ipLine[1]));
				}
				catch (Exception e)
				{
					log.Error(String.Format(DiscoveryLibraryResources.failedParseIPString, s), e);
				}
			}

			return ipAddresses;
		}

		/// <summary>
		/// Takes the first space-delimited token after the first "IP: " marker; returns null if
		/// there is no such marker or the token is not an address.
		/// </summary>
		public IPAddress ParseIPAddressesNewAddedControllers(string eventDescription)
		{
			IPAddress ipAddress = null;

			try
			{
				string[] lineSplitter1 = { @"IP: " };
				string[] ipLine = eventDescription.Split(lineSplitter1, StringSplitOptions.RemoveEmptyEntries);
				char[] splitter = { ' ' };
				string ipString = ipLine[1].Split(splitter, StringSplitOptions.RemoveEmptyEntries)[0];
				ipString = ipString.Trim();
				ipAddress = IPAddress.Parse(ipString);
			}
			catch (Exception e)
			{
				// Failures are logged only at debug level; the caller logs the error when it sees
				// null.
				log.Debug(string.Format(DiscoveryLibraryResources.failedParseIPEventDescription, eventDescription), e);
			}

			return ipAddress;
		}

		/// <summary>
		/// Reads the event text written by CheckRecentNetworkDevices: a header line and then one
		/// bare address per line.
		/// </summary>
		public List<IPAddress> ParseIPAddressesRecentNetworkDevices(string eventDescription)
		{
			eventDescription = eventDescription.Trim();
			// The same line split as in ParseIPAddressesControllersWithNewCredentials
			// (CheckRecentNetworkDevices writes real line breaks).
			string[] lineSplitter = { @"\n", "\r\n", "\n" };
			List<string> lines = new List<string>(eventDescription.Split(lineSplitter, StringSplitOptions.RemoveEmptyEntries));
			List<IPAddress> ipAddresses = new List<IPAddress>();

			// Unlike the credentials parser, too few lines give an empty list rather than null.
			if (lines.Count <= 1)
			{
				log.Error(String.Format(DiscoveryLibraryResources.failedParseIPEventDescription, eventDescription));
				return ipAddresses;
			}
			lines.RemoveAt(0);
			foreach (string s in lines)
			{
				try
				{
					// Each line must be a whole address after trimming; lines that are not are
					// logged and skipped, so the result can hold fewer addresses than lines.
					ipAddresses.Add(IPAddress.Parse(s.Trim()));
				}
				catch (Exception e)
				{
					log.Error(String.Format(DiscoveryLibraryResources.failedParseIPString, s), e);
				}
			}

			return ipAddresses;
		}
	}
}
