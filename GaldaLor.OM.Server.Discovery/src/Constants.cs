/*
 * Defines byte-sized enumerations for virtual disk array mode, protocol, address type, path state,
 * target port group support, licenses and status, plus an int partition style; the [Flags] types
 * hold one bit per value so several can be combined.
 */
using System;

namespace GaldaLor.OM.Server.Discovery
{
    public enum VDISK_ARRAY : byte
    {
        ActiveActive = 0,
        /// <summary>
        /// 16 sets bit 0x10, which does not overlap the ISCSI bit 0x20 in VDISK_PROTO.
        /// </summary>
        ActivePassive = 16,     // 0x10
    }

    public enum VDISK_PROTO : byte
    {
        FCP = 0,
        ISCSI = 32,             // 0x20
    }

    public enum VDISK_IPADDR_TYPE : byte
    {
        IPv4 = 0,
        IPv6 = 1,
    }

    [Flags]
    public enum FILER_PATH_STATE : byte
    {
        NONE = 0,
        TAKEOVER = 1,
        PROXY = 2,
        HI_PROXY = 4,
        STANDBY = 8,
    }

    [Flags]
    public enum CDB_TPGS: byte
    {
    	None	 =  0,
	    Implicit_Only = 16, //0x10
	    Explicit_Only = 32, //0x20
	    /// <summary>
	    /// 48 equals Implicit_Only | Explicit_Only, so a value with both bits set compares equal to
	    /// Full.
	    /// </summary>
	    Full = 48, //0x30
    }

    [Flags]
    public enum FILER_LICENSE : byte
    {
        None = 0,
        CIFS = 	    1,
        DAFS =      2,
        FCP =       4,
        HA	=       8,
        HTTP =      16,
        ISCSI =     32,	//0x20
        NFS	=       64,	//0x40
        Reserve =   128	//0x80
    }

    [Flags]
    public enum VDISK_STATUS : byte
    {
         /// <summary>
         /// Zero means no bit is set; HasFlag(VDISK_OK) is true for every value, so test for it
         /// with equality.
         /// </summary>
         VDISK_OK = 0,
        OFFLINE = 1,
          NVFAIL = 2,
         NOVDISK = 4,
         NOSPACE = 8,
            ROFS = 16,
           OTHER = 32
    }

    public enum PARTITION_STYLE : int
    {
        MBR = 0,
        GPT = 1,
        RAW = 2
    }

}
