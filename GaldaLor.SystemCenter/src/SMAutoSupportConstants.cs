/*
 * Holds the eight syslog-style severity levels as public static UInt32 fields without readonly,
 * numbered from 0 for Emergency up to 7 for Debug, so a smaller number means more severe.
 */
using System;
using System.Timers;


namespace GaldaLor.SystemCenter
{
    #region Class
    public static class SMAutoSupportConstants
    {
        #region Fields
        /// <summary>
        /// Log levels from EMERGENCY to DEBUG. 
        /// </summary>
        public static UInt32 Emergency = 0;
        public static UInt32 Alert = 1;
        public static UInt32 Critical = 2;
        public static UInt32 Error = 3;
        public static UInt32 Warning = 4;
        public static UInt32 Notice = 5;
        public static UInt32 Info = 6;
        public static UInt32 Debug = 7;
        #endregion
    }
    #endregion
}
