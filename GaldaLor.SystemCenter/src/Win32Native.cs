/*
 * Declares kernel32 functions through P/Invoke, with the flag bits they take, to turn Win32
 * message identifiers into text and to find the volume holding a path. FormatMessage has three
 * signatures: a caller-sized StringBuilder, a pointer the system fills, and a string array of
 * inserts.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace GaldaLor.SystemCenter
{
    public class InvokeKernel32
    {
        #region Monitoring and Recovery function imports
        [DllImport("kernel32.dll")]
        public static extern uint FormatMessage(uint dwFlags, IntPtr lpSource, uint dwMessageId, uint dwLanguageId, [Out] StringBuilder lpBuffer, uint nSize, IntPtr Arguments);

        /// <summary>
        /// Use this with FORMAT_MESSAGE_ALLOCATE_BUFFER. The system allocates the text and returns
        /// its pointer in lpBuffer, and the caller releases it with LocalFree.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true)]
        public static extern UInt32 FormatMessage(UInt32 dwFlags, IntPtr lpSource, UInt32 dwMessageId, UInt32 dwLanguageId, ref IntPtr lpBuffer, UInt32 nSize, IntPtr pArguments);

        [DllImport("Kernel32.dll", SetLastError = true)]
        public static extern UInt32 FormatMessage(UInt32 dwFlags, IntPtr lpSource, UInt32 dwMessageId, UInt32 dwLanguageId, ref IntPtr lpBuffer, UInt32 nSize, string[] Arguments);

        /// <summary>
        /// With LOAD_LIBRARY_AS_DATAFILE the module is mapped only for reading resources such as
        /// message tables. FormatMessage takes that handle as lpSource under
        /// FORMAT_MESSAGE_FROM_HMODULE.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);

        [DllImport("kernel32.dll")]
        public static extern Boolean GetVolumePathName(String lpszFileName, [Out] StringBuilder lpszVolumePathName, UInt32 cchBufferLength);
        #endregion
    }

    public class Win32NativeConstants
    {
        #region Monitoring and Recovery function constants
        /// <summary>
        /// Callers OR these bits together. For example, FROM_SYSTEM | IGNORE_INSERTS gives 0x1200
        /// (4608): system message text, with insert markers left unexpanded.
        /// </summary>
        public static uint FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;   //256
        public static uint FORMAT_MESSAGE_IGNORE_INSERTS = 0x00000200;   //512
        public static uint FORMAT_MESSAGE_FROM_STRING = 0x00000400;   //1024
        public static uint FORMAT_MESSAGE_FROM_HMODULE = 0x00000800;   //2048
        public static uint FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;   //4096
        public static uint FORMAT_MESSAGE_ARGUMENT_ARRAY = 0x00002000;   //8192
        public static uint FORMAT_MESSAGE_MAX_WIDTH_MASK = 0x000000FF;   //255

        public static uint LOAD_LIBRARY_AS_DATAFILE = 0x00000002;  //2

        #endregion
    }
}
