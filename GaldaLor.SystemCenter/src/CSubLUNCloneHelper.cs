// The product's sub-LUN cloning helper (the "SubLUNCloning DLL", CSubLUNCloneHelper):
// it creates the destination file beside the source VHD and maps both
// files' clusters (FSCTL_GET_RETRIEVAL_POINTERS) to the 512-byte blocks of the LUN under the
// volume, giving the block ranges that the controller's "clone start" copies. NTFS on Windows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace GaldaLor.SystemCenter.SubLUNCloneHelper
{
    public class SCResult : GaldaLor.SystemCenter.SCResult
    {
        public SCResult() { }
        public SCResult(string message, int errorCode) : base(message, errorCode) { }
    }

    public class CSubLUNCloneHelper
    {
        private const int BlockSize = 512;
        private const uint FSCTL_GET_RETRIEVAL_POINTERS = 0x00090073;
        private const uint IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS = 0x00560000;
        private const int ERROR_MORE_DATA = 234;
        private static readonly CSubLUNCloneHelper instance = new CSubLUNCloneHelper();

        public static CSubLUNCloneHelper GetUniqueInstance()
        {
            return instance;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DeviceIoControl(SafeHandle device, uint code, ref long inBuffer, int inSize,
            [Out] byte[] outBuffer, int outSize, out int returned, IntPtr overlapped);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool GetDiskFreeSpace(string root, out uint sectorsPerCluster, out uint bytesPerSector,
            out uint freeClusters, out uint totalClusters);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern SafeFileHandle CreateFile(string name, uint access, uint share, IntPtr security,
            uint creation, uint flags, IntPtr template);

        /// <summary>
        /// Creates destFile with the size of srcFile and returns, in LUN blocks, which source
        /// ranges the controller must copy to which destination ranges.
        /// </summary>
        public SCResult CloneFile(string srcFile, string destFile, out List<LBARangeCloneInput> ranges)
        {
            ranges = null;
            try
            {
                long length = new FileInfo(srcFile).Length;
                using (FileStream dest = new FileStream(destFile, FileMode.CreateNew, FileAccess.ReadWrite))
                {
                    // The clusters must be allocated for the controller to write into them.
                    byte[] zeros = new byte[1024 * 1024];
                    for (long written = 0; written < length; written += zeros.Length)
                        dest.Write(zeros, 0, (int)Math.Min(zeros.Length, length - written));
                    dest.Flush(true);
                }

                List<long[]> srcExtents, destExtents;
                using (FileStream src = new FileStream(srcFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    srcExtents = GetExtents(src.SafeFileHandle);
                using (FileStream dest = new FileStream(destFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    destExtents = GetExtents(dest.SafeFileHandle);

                // Source and destination may lie on different volumes (LUNs).
                long clusterSize, srcOffset, destOffset, destClusterSize;
                GetVolumeGeometry(srcFile, out clusterSize, out srcOffset);
                GetVolumeGeometry(destFile, out destClusterSize, out destOffset);
                if (destClusterSize != clusterSize)
                    return new SCResult("Source and destination volumes have different cluster sizes", -1);

                // Walk both files' runs by virtual cluster; each overlap is one range.
                ranges = new List<LBARangeCloneInput>();
                long clusters = (length + clusterSize - 1) / clusterSize;
                int s = 0, d = 0;
                for (long vcn = 0; vcn < clusters && s < srcExtents.Count && d < destExtents.Count; )
                {
                    long[] se = srcExtents[s], de = destExtents[d];
                    long count = Math.Min(Math.Min(se[0] + se[2] - vcn, de[0] + de[2] - vcn), clusters - vcn);
                    LBARangeCloneInput range = new LBARangeCloneInput();
                    range.nSrcBlockNumber = (ulong)((srcOffset + (se[1] + vcn - se[0]) * clusterSize) / BlockSize);
                    range.nDestinationBlockNumber = (ulong)((destOffset + (de[1] + vcn - de[0]) * clusterSize) / BlockSize);
                    range.nBlockCount = (ulong)(count * clusterSize / BlockSize);
                    ranges.Add(range);
                    vcn += count;
                    if (vcn >= se[0] + se[2]) s++;
                    if (vcn >= de[0] + de[2]) d++;
                }
                return new SCResult();
            }
            catch (Exception ex)
            {
                ranges = null;
                return new SCResult("CloneFile failed: " + ex.Message, -1);
            }
        }

        /// <summary>
        /// Runs of a file as {starting VCN, LCN, cluster count}.
        /// </summary>
        private static List<long[]> GetExtents(SafeHandle file)
        {
            List<long[]> extents = new List<long[]>();
            long startVcn = 0;
            byte[] buffer = new byte[64 * 1024];
            while (true)
            {
                int returned;
                bool ok = DeviceIoControl(file, FSCTL_GET_RETRIEVAL_POINTERS, ref startVcn, 8, buffer, buffer.Length, out returned, IntPtr.Zero);
                int error = Marshal.GetLastWin32Error();
                if (!ok && error != ERROR_MORE_DATA)
                    throw new IOException("FSCTL_GET_RETRIEVAL_POINTERS failed", error);
                // RETRIEVAL_POINTERS_BUFFER: DWORD count, (pad), LONGLONG StartingVcn, {NextVcn, Lcn}[count]
                int count = BitConverter.ToInt32(buffer, 0);
                long vcn = BitConverter.ToInt64(buffer, 8);
                for (int i = 0; i < count; i++)
                {
                    long nextVcn = BitConverter.ToInt64(buffer, 16 + i * 16);
                    long lcn = BitConverter.ToInt64(buffer, 24 + i * 16);
                    extents.Add(new long[] { vcn, lcn, nextVcn - vcn });
                    vcn = nextVcn;
                }
                if (ok)
                    return extents;
                startVcn = vcn;
            }
        }

        /// <summary>
        /// Cluster size of the file's volume and the volume's byte offset on its disk (the LUN).
        /// </summary>
        private static void GetVolumeGeometry(string file, out long clusterSize, out long offset)
        {
            string root = Path.GetPathRoot(Path.GetFullPath(file));
            uint sectorsPerCluster, bytesPerSector, free, total;
            if (!GetDiskFreeSpace(root, out sectorsPerCluster, out bytesPerSector, out free, out total))
                throw new IOException("GetDiskFreeSpace failed for " + root, Marshal.GetLastWin32Error());
            clusterSize = (long)sectorsPerCluster * bytesPerSector;
            offset = GetVolumeStartingOffset(root);
        }

        private static long GetVolumeStartingOffset(string root)
        {
            using (SafeFileHandle volume = CreateFile(@"\\.\" + root.TrimEnd('\\'), 0, 3, IntPtr.Zero, 3, 0, IntPtr.Zero))
            {
                if (volume.IsInvalid)
                    throw new IOException("Cannot open volume " + root, Marshal.GetLastWin32Error());
                byte[] buffer = new byte[32];
                int returned;
                long none = 0;
                if (!DeviceIoControl(volume, IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS, ref none, 0, buffer, buffer.Length, out returned, IntPtr.Zero))
                    throw new IOException("IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS failed", Marshal.GetLastWin32Error());
                // VOLUME_DISK_EXTENTS: DWORD count, (pad), {DWORD disk, (pad), LONGLONG offset, LONGLONG length}
                return BitConverter.ToInt64(buffer, 16);
            }
        }
    }
}
