/*
 * Read-only record of one LUN's filer name, address, LUN path, igroup name and volume, set once by
 * the constructor.
 */
using System;

namespace GaldaLor.OM.Server.Discovery
{
	public class LunInfo
	{
		private string filerName;
		private string ipAddress;
		private string lunPath;
		private string iGroupName;
		private string volume;

		/// <summary>
		/// Arguments are stored as given, nulls included, and nothing is checked.
		/// </summary>
		public LunInfo(string fname, string ip, string lpath, string ig, string vol)
		{
			filerName = fname;
			ipAddress = ip;
			lunPath = lpath;
			iGroupName = ig;
			volume = vol;

		}

		public String FilerName
		{
			get { return filerName; }
		}

		public String IpAddress
		{
			get { return ipAddress; }
		}

		public String LunPath
		{
			get { return lunPath; }
		}

		public String IGroupName
		{
			get { return iGroupName; }
		}

		public String Volume
		{
			get { return volume; }
		}
	}
}
