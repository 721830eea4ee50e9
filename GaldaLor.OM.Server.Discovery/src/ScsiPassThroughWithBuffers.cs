using System;
using System.Runtime.InteropServices;

namespace GaldaLor.OM.Server.Discovery
{
	/// <summary>
	/// SCSI_PASS_THROUGH of IOCTL_SCSI_PASS_THROUGH.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct SCSI_PASS_THROUGH
	{
		public ushort Length;
		public byte ScsiStatus;
		public byte PathId;
		public byte TargetId;
		public byte Lun;
		public byte CdbLength;
		public byte SenseInfoLength;
		public byte DataIn;
		public uint DataTransferLength;
		public uint TimeOutValue;
		public UIntPtr DataBufferOffset;
		public uint SenseInfoOffset;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		public byte[] Cdb;
	}

	/// <summary>
	/// SCSI_PASS_THROUGH followed by its sense and data buffers, in one block that
	/// IOCTL_SCSI_PASS_THROUGH reads and writes. A class so that Marshal.PtrToStructure can fill
	/// an existing instance.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class ScsiPassThroughWithBuffers
	{
		public const int SENSE_BUFFER_LENGTH = 32;
		public const int DATA_BUFFER_LENGTH = 512;

		/// <summary>
		/// Vendor-specific operation code (the C0h-FFh range) of the request for the attributes of
		/// the LUN behind a disk ("getvdiskattr"); the reply layout is read by Utility.GetLunInfo.
		/// </summary>
		public const byte CDB_GET_VDISK_ATTRIBUTES = 0xC0;

		public SCSI_PASS_THROUGH spt;
		public uint Filler;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = SENSE_BUFFER_LENGTH)]
		public byte[] ucSenseBuf;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = DATA_BUFFER_LENGTH)]
		public byte[] ucDataBuf;

		/// <summary>
		/// Builds the request named by cdbType: "getvdiskattr", "reportluns", "inquiry", "evpd80"
		/// (unit serial number page) or "evpd83" (device identification page). Any other name gives
		/// an empty 6-byte CDB (TEST UNIT READY).
		/// </summary>
		public ScsiPassThroughWithBuffers(string cdbType)
		{
			ucSenseBuf = new byte[SENSE_BUFFER_LENGTH];
			ucDataBuf = new byte[DATA_BUFFER_LENGTH];
			spt.Cdb = new byte[16];
			spt.Length = (ushort)Marshal.SizeOf(typeof(SCSI_PASS_THROUGH));
			spt.SenseInfoLength = SENSE_BUFFER_LENGTH;
			spt.DataIn = DevConst.SCSI_IOCTL_DATA_IN;
			spt.DataTransferLength = DATA_BUFFER_LENGTH;
			spt.TimeOutValue = 2;
			spt.DataBufferOffset = new UIntPtr((uint)Marshal.OffsetOf(typeof(ScsiPassThroughWithBuffers), "ucDataBuf"));
			spt.SenseInfoOffset = (uint)Marshal.OffsetOf(typeof(ScsiPassThroughWithBuffers), "ucSenseBuf");

			switch (cdbType)
			{
				case "inquiry":
					spt.CdbLength = 6;
					spt.Cdb[0] = 0x12;
					spt.Cdb[4] = 0xFF;
					break;
				case "evpd80":
				case "evpd83":
					spt.CdbLength = 6;
					spt.Cdb[0] = 0x12;
					spt.Cdb[1] = 0x01;
					spt.Cdb[2] = cdbType.Equals("evpd80") ? (byte)0x80 : (byte)0x83;
					spt.Cdb[4] = 0xFF;
					break;
				case "reportluns":
					spt.CdbLength = 12;
					spt.Cdb[0] = 0xA0;
					spt.Cdb[8] = DATA_BUFFER_LENGTH >> 8;
					spt.Cdb[9] = DATA_BUFFER_LENGTH & 0xFF;
					break;
				case "getvdiskattr":
					spt.CdbLength = 10;
					spt.Cdb[0] = CDB_GET_VDISK_ATTRIBUTES;
					spt.Cdb[7] = DATA_BUFFER_LENGTH >> 8;
					spt.Cdb[8] = DATA_BUFFER_LENGTH & 0xFF;
					break;
				default:
					spt.CdbLength = 6;
					spt.DataIn = DevConst.SCSI_IOCTL_DATA_UNSPECIFIED;
					spt.DataTransferLength = 0;
					break;
			}
		}
	}
}
