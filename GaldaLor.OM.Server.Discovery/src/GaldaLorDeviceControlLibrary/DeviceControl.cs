using System;
using System.Runtime.InteropServices;
using System.Text;

using GaldaLor.OM.Server.Discovery;

namespace GaldaLorDeviceControlLibrary
{
	/// <summary>
	/// Finds the volume that lives on a physical disk (Windows only): walks the volumes with
	/// FindFirstVolume/FindNextVolume and asks each for its disk extents.
	/// </summary>
	public class DeviceControl
	{
		private const uint IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS = 0x560000;
		// VOLUME_DISK_EXTENTS: DWORD NumberOfDiskExtents, padding, then DISK_EXTENT
		// { DWORD DiskNumber; LARGE_INTEGER StartingOffset; LARGE_INTEGER ExtentLength; } each 24 bytes.
		private const int EXTENTS_HEADER = 8;
		private const int EXTENT_SIZE = 24;

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern IntPtr FindFirstVolume(StringBuilder lpszVolumeName, uint cchBufferLength);

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern bool FindNextVolume(IntPtr hFindVolume, StringBuilder lpszVolumeName, uint cchBufferLength);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool FindVolumeClose(IntPtr hFindVolume);

		/// <summary>
		/// Returns the volume name (\\?\Volume{guid}, without the trailing backslash) of the first
		/// volume with an extent on disk diskIndex, or null when there is none.
		/// </summary>
		public string GetVolumePath(uint diskIndex)
		{
			StringBuilder name = new StringBuilder(1024);
			IntPtr find = FindFirstVolume(name, (uint)name.Capacity);
			if (find == new IntPtr(-1))
			{
				return null;
			}
			try
			{
				do
				{
					string volume = name.ToString().TrimEnd('\\');
					if (VolumeIsOnDisk(volume, diskIndex))
					{
						return volume;
					}
				}
				while (FindNextVolume(find, name, (uint)name.Capacity));
			}
			finally
			{
				FindVolumeClose(find);
			}
			return null;
		}

		private static bool VolumeIsOnDisk(string volume, uint diskIndex)
		{
			// no access rights needed to query the extents
			IntPtr handle = Imported.CreateFile(volume, 0, Imported.FILE_SHARE_READ | Imported.FILE_SHARE_WRITE, IntPtr.Zero, Imported.OPEN_EXISTING, 0, IntPtr.Zero);
			if (handle == new IntPtr(-1))
			{
				return false;
			}
			int size = EXTENTS_HEADER + 32 * EXTENT_SIZE;
			IntPtr buffer = Marshal.AllocHGlobal(size);
			try
			{
				uint returned;
				if (!Imported.DeviceIoControl(handle, IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS, IntPtr.Zero, 0, buffer, (uint)size, out returned, IntPtr.Zero))
				{
					return false;
				}
				int count = Marshal.ReadInt32(buffer);
				for (int i = 0; i < count && i < 32; i++)
				{
					if ((uint)Marshal.ReadInt32(buffer, EXTENTS_HEADER + i * EXTENT_SIZE) == diskIndex)
					{
						return true;
					}
				}
				return false;
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
				Imported.CloseHandle(handle);
			}
		}
	}
}
