/*
 * Static helpers that work on local disk devices through Win32 calls in Imported. sendSCSI copies
 * a ScsiPassThroughWithBuffers into unmanaged memory, sends it with the SCSI pass-through IOCTL
 * and copies the result back. scsiGetLunInfo turns a getvdiskattr reply into a LunInfo for
 * discovery, and showSCSI prints a reply for any supported command type. Other helpers reset a
 * device's bus, read a disk's partition style and type, and use a WMI scope from a Hashtable to
 * pick drives by model and find drive letters. Each method opens and closes its own handle and
 * frees its own buffers.
 */
using System;
using System.Collections;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text.RegularExpressions;
namespace GaldaLor.OM.Server.Discovery
{
	public static class MPCOut
	{
		/// <summary>
		/// Writes the partition style and a behavior label (None, Basic, Dynamic or Undef) into
		/// thisDisk at the OutputFields positions, so the array must be long enough for both
		/// indexes. Each label comes from one partition-type byte at a fixed offset in the layout
		/// buffer. Throws if the device cannot be opened or the IOCTL fails, and the finally block
		/// still frees the buffer and closes the handle.
		/// </summary>
		private static void getPartitionInfo(string DeviceName, ref string[] thisDisk)
		{
			string data = string.Empty;

            bool IsSuccess = false;
            IntPtr hDevice = IntPtr.Zero;
            UInt32 Useless = 0;
            // The buffer is 512 KiB; if the layout does not fit, the IOCTL call fails and this
            // method throws.
            UInt32 OutputBufLen = 512 * 1024;
            IntPtr hMemory = Marshal.AllocHGlobal((int)OutputBufLen);
            try
            {
                hDevice = Imported.OpenFile(DeviceName);
                if (hDevice.Equals(IntPtr.Zero))
                { throw new Exception("Failed to acquire a handle to device. Error: " + Marshal.GetLastWin32Error().ToString()); }

                OperatingSystem os = System.Environment.OSVersion;
                // This picks the older non-EX layout IOCTL on 5.0 and earlier, which lack the EX
                // one. Any later OS version takes the EX branch.
                if ((0 == os.Version.Minor) && (os.Version.Major < 6))
                {

                    // This path assumes MBR and does not read the style from the buffer.
                    thisDisk[(int)OutputFields.Partition] = PARTITION_STYLE.MBR.ToString();
                    IsSuccess = Imported.DeviceIoControl(hDevice, DevConst.IOCTL_DISK_GET_DRIVE_LAYOUT,
                                IntPtr.Zero, 0, hMemory, OutputBufLen, out Useless, IntPtr.Zero);
                    if (IsSuccess.Equals(false))
                    { throw new Exception("Failed to open device. Error: " + Marshal.GetLastWin32Error().ToString()); }

                    // PartitionStyle==32 bytes; First Partition-1 starts at 32+12 bytes
                    byte ptNum = (byte)Marshal.PtrToStructure(IntPtr.Add(hMemory, 32), typeof(byte));
                    // The byte is compared as two-digit upper-case hex, so 0x42 formats as 42 and
                    // 0xB3 as B3.
                    string ptStrNum = ptNum.ToString("X2");

                    if (ptStrNum.Equals("00"))
                    { thisDisk[(int)OutputFields.PartitionBehavior] = "None"; }
                    else if (ptStrNum.Equals("07"))
                    { thisDisk[(int)OutputFields.PartitionBehavior] = "Basic"; }
                    else if (ptStrNum.Equals("42"))
                    { thisDisk[(int)OutputFields.PartitionBehavior] = "Dynamic"; }
                    else
                    { thisDisk[(int)OutputFields.PartitionBehavior] = "Undef"; }
                }
                else
                {
                    IsSuccess = Imported.DeviceIoControl(hDevice, DevConst.IOCTL_DISK_GET_DRIVE_LAYOUT_EX,
                                IntPtr.Zero, 0, hMemory, OutputBufLen, out Useless, IntPtr.Zero);

                    if (IsSuccess.Equals(false))
                    { throw new Exception("Failed to open device. Error: " + Marshal.GetLastWin32Error().ToString()); }

                    // The first four bytes of the EX layout hold the partition style, which is
                    // compared with the DevConst values.
                    UInt32 ptUInt = (UInt32)Marshal.PtrToStructure(hMemory, typeof(UInt32));

                    switch (ptUInt)
                    {

                        case ((UInt32)DevConst.PARTITION_STYLE.PARTITION_STYLE_MBR):
                            thisDisk[(int)OutputFields.Partition] = PARTITION_STYLE.MBR.ToString();
                            // 80 bytes past the start is where the MBR branch reads its single type
                            // byte.
                            // ParititonStyle==32 - Union{ MBR==40; GPT==48} == 72; Partition-1 begins at 72+12 bytes
                            byte ptNumb = (byte)Marshal.PtrToStructure(IntPtr.Add(hMemory, 80), typeof(byte));
                            string ptStrNumb = ptNumb.ToString("X2");

                            if (ptStrNumb.Equals("00"))
                            { thisDisk[(int)OutputFields.PartitionBehavior] = "None"; }
                            else if (ptStrNumb.Equals("07"))
                            { thisDisk[(int)OutputFields.PartitionBehavior] = "Basic"; }
                            else if (ptStrNumb.Equals("42"))
                            { thisDisk[(int)OutputFields.PartitionBehavior] = "Dynamic"; }
                            else
                            { thisDisk[(int)OutputFields.PartitionBehavior] = "Undef"; }
                            break;

                        case ((UInt32)DevConst.PARTITION_STYLE.PARTITION_STYLE_GPT):
                            thisDisk[(int)OutputFields.Partition] = PARTITION_STYLE.GPT.ToString();
                            // 95 bytes past the start is where the GPT branch reads its byte. A GPT
                            // disk whose byte is not 00, B3 or AD is reported as Basic.
                            //Partition-1 begins at 56 in GPT structure; thus plus 8
                            byte ptNumbRaw = (byte)Marshal.PtrToStructure(IntPtr.Add(hMemory, 95), typeof(byte));
                            string ptStrNumbRaw = ptNumbRaw.ToString("X2");

                            if (ptStrNumbRaw.Equals("00"))
                            { thisDisk[(int)OutputFields.PartitionBehavior] = "None"; }
                            else if (ptStrNumbRaw.Equals("B3") || ptStrNumbRaw.Equals("AD"))
                            { thisDisk[(int)OutputFields.PartitionBehavior] = "Dynamic"; }
                            else
                            { thisDisk[(int)OutputFields.PartitionBehavior] = "Basic"; }
                            break;

                        case ((UInt32)DevConst.PARTITION_STYLE.PARTITION_STYLE_RAW):
                            thisDisk[(int)OutputFields.Partition] = PARTITION_STYLE.RAW.ToString();
                            thisDisk[(int)OutputFields.PartitionBehavior] = "None";
                            break;

                        // An unknown style leaves both thisDisk fields as the caller set them.
                        default:
                            break;
                    }
                }
            }
            finally
            {
                Marshal.FreeHGlobal(hMemory);
                Imported.CloseHandle(hDevice);
            }

		}

		/// <summary>
		/// Returns every Win32_DiskDrive in the scope stored under the key cim whose Model contains
		/// one of the listed words followed by whitespace, ignoring case. For example, a Model of
		/// Msft Virtual Disk matches.
		/// </summary>
		private static ArrayList getDriveObjects(Hashtable Connections)
        {
            ArrayList alHBADriveObjs = new ArrayList();
            ManagementScope conn = (ManagementScope)Connections["cim"];

            ObjectQuery queryObj = new ObjectQuery("SELECT * FROM Win32_DiskDrive");
            ManagementObjectSearcher moSearch = new ManagementObjectSearcher(conn, queryObj);

            foreach (ManagementObject moDriveMO in moSearch.Get())
            {
                if (Regex.IsMatch((string)moDriveMO["Model"],
                @"GALDALOR\s+|IBM\s+|VMware\s+|PowerDevice\s+|Virtual\s+|Msft\s+", RegexOptions.IgnoreCase))
                { alHBADriveObjs.Add(moDriveMO); }
            }
            return alHBADriveObjs;
		}
		/// <summary>
		/// Scans Win32_LogicalDiskToPartition and returns the drive letter, without the colon, of
		/// the first logical disk on disk diskNum. Returns None if nothing matches, and also None
		/// if the query throws, because the catch is empty.
		/// </summary>
		private static string getDriveLetter(Hashtable Connections, int diskNum)
        {
            ManagementScope conn = (ManagementScope)Connections["cim"];
            string drive = "None";
            try
            {
                ObjectQuery queryObj = new ObjectQuery("SELECT * FROM Win32_LogicalDiskToPartition");

                ManagementObjectSearcher moSearch = new ManagementObjectSearcher(conn, queryObj);
                foreach (ManagementObject moLogToPartitionMo in moSearch.Get())
                {
                    // For an Antecedent containing Disk #1, Partition #0, the group is 1, which is
                    // compared as text with diskNum. For a Dependent ending in DeviceID="E:", the
                    // letter E is returned; if that second match fails, an empty string is
                    // returned instead of None.
                    Match matchDiskNum = Regex.Match((string)moLogToPartitionMo["Antecedent"], @"Disk \W(?<1>\d+)", RegexOptions.IgnoreCase);
                    Group groupDiskNum = matchDiskNum.Groups[1];
                    if (diskNum.ToString() == groupDiskNum.ToString())
                    {
                        Match matchDrive = Regex.Match((string)moLogToPartitionMo["Dependent"], @"DeviceID=""(?<1>\w):""$", RegexOptions.IgnoreCase);
                        Group groupDrive = matchDrive.Groups[1];
                        drive = groupDrive.ToString();
                        break;
                    }
                }
                if (drive == null)
                { drive = "None"; }
            }
            catch
            {          
            }
            return drive;
		}
        /// <summary>
        /// Opens the device that Utility.getDeviceFromDisk gives for sDevice and sends the
        /// bus-reset IOCTL. Any error goes to Utility.PrintError and is not rethrown, so the handle
        /// and buffer are released after the catch on every path.
        /// </summary>
        public static void sendSCSIReset(string sDevice)
        {
            bool IsSuccess = false;
            IntPtr hDevice = IntPtr.Zero;
            UInt32 Useless = 0;
            UInt32 OutputBufLen = 512 * 1024; //allocate space for storing all partitions on the disk
            IntPtr hMemory = Marshal.AllocHGlobal((int)OutputBufLen);
            try
            {
                Console.WriteLine("\nGot here: 1\n");
                string localCopy = sDevice;
                string realDeviceName = Utility.getDeviceFromDisk(localCopy);
                hDevice = Imported.OpenFile(realDeviceName);
                Console.WriteLine("\nGot here: 2\n");
                Console.WriteLine("\nhDevice {0}", hDevice.ToString());
                if (hDevice.Equals(IntPtr.Zero))
                { throw new Exception("Failed to acquire a handle to device. Error: " + Marshal.GetLastWin32Error().ToString()); }

                IsSuccess = Imported.DeviceIoControl(hDevice, DevConst.IOCTL_STORAGE_RESET_BUS,
                            IntPtr.Zero, 0, hMemory, OutputBufLen, out Useless, IntPtr.Zero);
                Console.WriteLine("\nGot here: 3\n");
                if (IsSuccess.Equals(false))
                { throw new Exception("Failed to send IOCTL_STORAGE_BREAK_RESERVATION. Error: " + Marshal.GetLastWin32Error().ToString()); }
            }
            catch (Exception ex)
            { Utility.PrintError(ex); }
            Imported.CloseHandle(hDevice);
            Marshal.FreeHGlobal(hMemory);
        }
		/// <summary>
		/// Sends one SCSI pass-through request on the named device. The whole structure is the
		/// input, but the output length stops at ucDataBuf plus DataTransferLength, so the driver
		/// returns only the header, the sense area and the requested data. Duration covers only the
		/// DeviceIoControl call. On any exception, Status gets the last Win32 error and the method
		/// returns. On success, Status keeps the value passed in, so callers pass 0.
		/// </summary>
		public static void sendSCSI(string sDeviceName, ref int Status, ref ScsiPassThroughWithBuffers sptwb, ref TimeSpan Duration)
		{
			bool IsSuccess = false;
			IntPtr hDevice = IntPtr.Zero;
			UInt32 Useless = 0;
			UInt32 inLength = (uint)Marshal.SizeOf(typeof(ScsiPassThroughWithBuffers));
            UInt32 outLength = (uint)Marshal.OffsetOf(typeof(ScsiPassThroughWithBuffers), "ucDataBuf") + 
                          sptwb.spt.DataTransferLength;
			IntPtr inBuffer = Marshal.AllocHGlobal((int)inLength);
			IntPtr outBuffer = Marshal.AllocHGlobal((int)inLength); // whole structure: PtrToStructure reads all of it
            Marshal.StructureToPtr(sptwb, inBuffer, true);

            try
            {
                hDevice = Imported.OpenFile(sDeviceName);
                if (hDevice.Equals(IntPtr.Zero))
                { throw new Exception("Failed to acquire a handle to device. Error: " + Marshal.GetLastWin32Error().ToString()); }
                 
                DateTime StartTime = System.DateTime.Now;
                UInt32 IOCTL_Code = DevConst.IOCTL_SCSI_PASS_THROUGH;
                IsSuccess = Imported.DeviceIoControl(hDevice, IOCTL_Code, inBuffer, inLength, outBuffer, outLength, out Useless, IntPtr.Zero);
                Duration = System.DateTime.Now - StartTime;
                Marshal.PtrToStructure(outBuffer, sptwb);
                if (IsSuccess.Equals(false))
               { throw new Exception("Failed to execute IOCTL. Error: " + Marshal.GetLastWin32Error().ToString()); }
            }
            catch
            {
                Status = Marshal.GetLastWin32Error();
                return;
            }
            finally
            {
                Marshal.FreeHGlobal(inBuffer);
                Marshal.FreeHGlobal(outBuffer);
                Imported.CloseHandle(hDevice);
            }
		}
		/// <summary>
		/// Sends a getvdiskattr request straight to diskName, which must already be an openable
		/// device path such as a Win32_DiskDrive DeviceId. Returns null if sendSCSI reports an
		/// error; otherwise Utility.GetLunInfo builds the LunInfo from the data buffer.
		/// </summary>
		public static LunInfo scsiGetLunInfo(string diskName) {

			String cdbtype = "getvdiskattr";
			ScsiPassThroughWithBuffers oSPTWB = new ScsiPassThroughWithBuffers(cdbtype);
			int iStatus = 0;
			TimeSpan oTime = new TimeSpan();

			sendSCSI(diskName, ref iStatus, ref oSPTWB, ref oTime);
			if (iStatus != 0) {
				return null;
			}
			return Utility.GetLunInfo(oSPTWB.ucDataBuf, oSPTWB.spt.DataTransferLength);

		}
		/// <summary>
		/// Console dump that resolves sDiskName to a device through Utility.getDeviceFromDisk and
		/// sends the request. It prints the SCSI status and timing, dumps sense data when the
		/// status is nonzero, then dumps the data with the printer chosen by cdbType. An unlisted
		/// cdbType prints only the Data heading.
		/// </summary>
		public static void showSCSI(string cdbType, string sDiskName)
        {
            string sDevice = Utility.getDeviceFromDisk(sDiskName);
            ScsiPassThroughWithBuffers oSPTWB = new ScsiPassThroughWithBuffers(cdbType);
            int iStatus = 0;
            TimeSpan oTime = new TimeSpan();

            sendSCSI(sDevice, ref iStatus, ref oSPTWB, ref oTime);
            if (iStatus != 0)
            {
                Console.WriteLine("IOCTL ERROR: System Error Code - {0}", iStatus);
                return;
            }
            Console.WriteLine("  SCSI Status: 0x{0:x2}", oSPTWB.spt.ScsiStatus);
            Console.WriteLine("  Exec Time: {0:f2}ms (+/- 15ms)\n", oTime.TotalMilliseconds);
            
            if (oSPTWB.spt.ScsiStatus != 0)
            { Utility.dumpSenseBuffer(oSPTWB.ucSenseBuf, oSPTWB.spt.SenseInfoLength); }

            if (oSPTWB.spt.DataTransferLength != 0)
            {
                Console.WriteLine("  Data:");
                Console.WriteLine("  -----");
                if (cdbType.Equals("reportluns"))
                { Utility.dumpReportLunsBuffer(oSPTWB.ucDataBuf, oSPTWB.spt.DataTransferLength); }
                else if (cdbType.Equals("getvdiskattr"))
				{ Utility.dumpVdiskAttrBuffer(oSPTWB.ucDataBuf, oSPTWB.spt.DataTransferLength); }
                else if (cdbType.Equals("inquiry"))
				{ Utility.dumpInquiryBuffer(oSPTWB.ucDataBuf, oSPTWB.spt.DataTransferLength); }  
                else if (cdbType.Equals("evpd80"))
				{ Utility.dumpEVPD80Buffer(oSPTWB.ucDataBuf, oSPTWB.spt.DataTransferLength); }
                else if (cdbType.Equals("evpd83"))
				{ Utility.dumpEVPD83Buffer(oSPTWB.ucDataBuf, oSPTWB.spt.DataTransferLength); }
            }
		}
	}
}
