// The product's SCNativeSystemAdaptor library: COM security of
// the process (CoInitializeSecurity) before WMI and VDS calls. There is no COM off Windows.
using System;
using System.Runtime.InteropServices;
using GaldaLor.SystemCenter;

namespace SCNativeSystemAdaptor
{
    public static class COMSecurity
    {
        private const uint RPC_C_AUTHN_LEVEL_DEFAULT = 0, RPC_C_IMP_LEVEL_IMPERSONATE = 3, EOAC_NONE = 0;

        [DllImport("ole32.dll")]
        private static extern int CoInitializeSecurity(IntPtr pSecDesc, int cAuthSvc, IntPtr asAuthSvc,
            IntPtr pReserved1, uint dwAuthnLevel, uint dwImpLevel, IntPtr pAuthList, uint dwCapabilities, IntPtr pReserved3);

        /// <summary>
        /// Once per process; a second call (RPC_E_TOO_LATE) is only logged.
        /// </summary>
        public static void InitializeSecurity()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            int hr = CoInitializeSecurity(IntPtr.Zero, -1, IntPtr.Zero, IntPtr.Zero, RPC_C_AUTHN_LEVEL_DEFAULT,
                RPC_C_IMP_LEVEL_IMPERSONATE, IntPtr.Zero, EOAC_NONE, IntPtr.Zero);
            if (hr != 0)
                LogManager.Log(string.Format("COMSecurity::InitializeSecurity: CoInitializeSecurity returned 0x{0:X8}", hr));
        }
    }
}
