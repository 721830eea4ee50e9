using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace GaldaLor.OM.Server.Discovery
{
	/// <summary>
	/// Helpers of the raw disk diagnostics: device names, console dumps of SCSI replies, and the
	/// parsing of the LUN attribute reply.
	/// </summary>
	public static class Utility
	{
		// Layout of the "getvdiskattr" reply as this code reads it: status (VDISK_STATUS), array
		// and protocol bits (VDISK_ARRAY | VDISK_PROTO), path state (FILER_PATH_STATE), licenses
		// (FILER_LICENSE), target port groups (CDB_TPGS), address type (VDISK_IPADDR_TYPE), the
		// controller address in 16 bytes (IPv4 in the first 4), then the controller name, the LUN
		// path and the igroup name, each as one length byte followed by ASCII text.
		private const int VDISK_STATUS_OFFSET = 0;
		private const int VDISK_ARRAY_PROTO_OFFSET = 1;
		private const int PATH_STATE_OFFSET = 2;
		private const int LICENSE_OFFSET = 3;
		private const int TPGS_OFFSET = 4;
		private const int ADDRESS_TYPE_OFFSET = 5;
		private const int ADDRESS_OFFSET = 6;
		private const int STRINGS_OFFSET = 22;

		/// <summary>
		/// Turns "Disk 3", "3", "PhysicalDrive3" or a full device path into a device path that
		/// Imported.OpenFile takes, like \\.\PhysicalDrive3.
		/// </summary>
		public static string getDeviceFromDisk(string disk)
		{
			string name = disk.Trim();
			if (name.StartsWith(@"\\.\"))
			{
				return name;
			}
			Match number = Regex.Match(name, @"^(?:Disk\s*|PhysicalDrive)?(\d+)$", RegexOptions.IgnoreCase);
			if (number.Success)
			{
				return @"\\.\PhysicalDrive" + number.Groups[1].Value;
			}
			return @"\\.\" + name;
		}

		public static void PrintError(Exception ex)
		{
			Console.WriteLine("ERROR: {0}", ex.Message);
		}

		/// <summary>
		/// Reads the controller, LUN path, igroup and volume from a "getvdiskattr" reply; null when
		/// the reply is too short or its texts run past its length.
		/// </summary>
		public static LunInfo GetLunInfo(byte[] buffer, uint length)
		{
			int end = (int)Math.Min(length, (uint)buffer.Length);
			if (end < STRINGS_OFFSET)
			{
				return null;
			}
			IPAddress address = ReadAddress(buffer);
			int position = STRINGS_OFFSET;
			string filerName = ReadString(buffer, end, ref position);
			string lunPath = ReadString(buffer, end, ref position);
			string igroup = ReadString(buffer, end, ref position);
			if (filerName == null || lunPath == null || igroup == null)
			{
				return null;
			}
			return new LunInfo(filerName, address.ToString(), lunPath, igroup, VolumeOfPath(lunPath));
		}

		private static IPAddress ReadAddress(byte[] buffer)
		{
			int size = buffer[ADDRESS_TYPE_OFFSET] == (byte)VDISK_IPADDR_TYPE.IPv6 ? 16 : 4;
			byte[] bytes = new byte[size];
			Array.Copy(buffer, ADDRESS_OFFSET, bytes, 0, size);
			return new IPAddress(bytes);
		}

		private static string ReadString(byte[] buffer, int end, ref int position)
		{
			if (position >= end || position + 1 + buffer[position] > end)
			{
				return null;
			}
			int size = buffer[position];
			string text = Encoding.ASCII.GetString(buffer, position + 1, size);
			position += 1 + size;
			return text;
		}

		/// <summary>
		/// "/vol/vol1/lun0" gives "vol1".
		/// </summary>
		private static string VolumeOfPath(string lunPath)
		{
			string[] parts = lunPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			return parts.Length >= 2 && parts[0].Equals("vol") ? parts[1] : String.Empty;
		}

		public static void dumpSenseBuffer(byte[] buffer, byte length)
		{
			Console.WriteLine("  Sense Data:");
			dumpHex(buffer, length);
			if (length >= 14)
			{
				Console.WriteLine("  Sense Key: 0x{0:x1}  ASC: 0x{1:x2}  ASCQ: 0x{2:x2}",
					buffer[2] & 0x0F, buffer[12], buffer[13]);
			}
		}

		public static void dumpReportLunsBuffer(byte[] buffer, uint length)
		{
			if (length < 8)
			{
				dumpHex(buffer, length);
				return;
			}
			uint listLength = (uint)(buffer[0] << 24 | buffer[1] << 16 | buffer[2] << 8 | buffer[3]);
			Console.WriteLine("  LUN list length: {0}", listLength);
			for (uint i = 8; i + 8 <= length && i < 8 + listLength; i += 8)
			{
				// peripheral device addressing: the LUN number is in the first two bytes
				Console.WriteLine("  LUN {0}", (buffer[i] & 0x3F) << 8 | buffer[i + 1]);
			}
		}

		public static void dumpVdiskAttrBuffer(byte[] buffer, uint length)
		{
			if (length < STRINGS_OFFSET)
			{
				dumpHex(buffer, length);
				return;
			}
			Console.WriteLine("  Status:     {0}", (VDISK_STATUS)buffer[VDISK_STATUS_OFFSET]);
			Console.WriteLine("  Array:      {0}", (VDISK_ARRAY)(buffer[VDISK_ARRAY_PROTO_OFFSET] & 0x10));
			Console.WriteLine("  Protocol:   {0}", (VDISK_PROTO)(buffer[VDISK_ARRAY_PROTO_OFFSET] & 0x20));
			Console.WriteLine("  Path state: {0}", (FILER_PATH_STATE)buffer[PATH_STATE_OFFSET]);
			Console.WriteLine("  Licenses:   {0}", (FILER_LICENSE)buffer[LICENSE_OFFSET]);
			Console.WriteLine("  TPGS:       {0}", (CDB_TPGS)buffer[TPGS_OFFSET]);
			LunInfo info = GetLunInfo(buffer, length);
			if (info != null)
			{
				Console.WriteLine("  Controller: {0} ({1})", info.FilerName, info.IpAddress);
				Console.WriteLine("  LUN path:   {0}", info.LunPath);
				Console.WriteLine("  Igroup:     {0}", info.IGroupName);
				Console.WriteLine("  Volume:     {0}", info.Volume);
			}
		}

		public static void dumpInquiryBuffer(byte[] buffer, uint length)
		{
			if (length < 36)
			{
				dumpHex(buffer, length);
				return;
			}
			Console.WriteLine("  Device type: 0x{0:x2}", buffer[0] & 0x1F);
			Console.WriteLine("  Vendor:      {0}", Encoding.ASCII.GetString(buffer, 8, 8).Trim());
			Console.WriteLine("  Product:     {0}", Encoding.ASCII.GetString(buffer, 16, 16).Trim());
			Console.WriteLine("  Revision:    {0}", Encoding.ASCII.GetString(buffer, 32, 4).Trim());
			Console.WriteLine("  TPGS:        {0}", (CDB_TPGS)(buffer[5] & 0x30));
		}

		public static void dumpEVPD80Buffer(byte[] buffer, uint length)
		{
			if (length < 4 || 4 + buffer[3] > length)
			{
				dumpHex(buffer, length);
				return;
			}
			Console.WriteLine("  Unit serial number: {0}", Encoding.ASCII.GetString(buffer, 4, buffer[3]).Trim());
		}

		public static void dumpEVPD83Buffer(byte[] buffer, uint length)
		{
			if (length < 4)
			{
				dumpHex(buffer, length);
				return;
			}
			int end = (int)Math.Min(length, (uint)(4 + (buffer[2] << 8 | buffer[3])));
			for (int i = 4; i + 4 <= end; i += 4 + buffer[i + 3])
			{
				int codeSet = buffer[i] & 0x0F;
				int type = buffer[i + 1] & 0x0F;
				int size = Math.Min(buffer[i + 3], end - i - 4);
				string value = codeSet == 2 ? Encoding.ASCII.GetString(buffer, i + 4, size)
					: BitConverter.ToString(buffer, i + 4, size).Replace("-", "");
				Console.WriteLine("  Identifier type {0}: {1}", type, value);
			}
		}

		private static void dumpHex(byte[] buffer, uint length)
		{
			int end = (int)Math.Min(length, (uint)buffer.Length);
			for (int i = 0; i < end; i += 16)
			{
				Console.WriteLine("  {0:x4}: {1}", i, BitConverter.ToString(buffer, i, Math.Min(16, end - i)).Replace("-", " "));
			}
		}
	}
}
