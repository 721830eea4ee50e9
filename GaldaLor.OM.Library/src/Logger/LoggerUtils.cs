using System;
using System.Diagnostics;
using System.IO;
using log4net;
using System.Reflection;
using log4net.Config;

namespace GaldaLor.OM.Library.Logger
{
    /// <summary>
    /// This class will initialize log4net
    /// 
    /// Expected log file name for log4net is "LogSettings.xml", placed in the directory of this assembly or at "C:\LogSettings.xml" 
    /// 
    /// A default logger LogSettings.xml is embedded in the resource already, in case the log settings are not found in path 
    /// </summary>
    public class LoggerUtils
    {
        #region Static Initialize

        public static bool log4netInitialized = false;

        /// <summary>
        /// Load log settings from LogSettings.xml or from embedded resources as default
        /// Added static flag: log4netInitialized 
        /// to make sure when called from many places, the initialization still only setup once
        /// </summary>
        public static void InitializeLog4Net(string context)
        {
            if (log4netInitialized)
            {
                return;
            }
            // The flag is set before any work, so later calls return at once even if configuring
            // below throws.
            log4netInitialized = true;

            // set the PID for each log record (be used to check many threads are working for one adapter instance)
            log4net.GlobalContext.Properties["PID"] = Process.GetCurrentProcess().Id;
            // NDC is per thread, so this context appears only on records logged from the calling
            // thread.
            log4net.NDC.Push(context);

            bool success = false;
            try
            {
                // get logger settings from default path (current folder)
                string executingAssemblyPath = MethodInfo.GetCurrentMethod().DeclaringType.Assembly.Location;
                // For example, "C:\app\lib.dll" gives index 6 and keeps "C:\app\". With no
                // backslash the index is -1, Remove(0) yields "", and the file is looked for
                // relative to the current directory.
                int lastSlashIdx = executingAssemblyPath.LastIndexOf('\\');
                string executingAssemblyPathWoFileName = executingAssemblyPath.Remove(lastSlashIdx + 1);
                string path1 = executingAssemblyPathWoFileName + "LogSettings.xml";
                if (File.Exists(path1))
                {
                    XmlConfigurator.Configure(new FileInfo(path1));
                    success = true;
                }
                else
                {
                    // Check if c:\LogSettings.xml exists, and use if found
                    if (File.Exists("C:\\LogSettings.xml"))
                    {
                        XmlConfigurator.Configure(new FileInfo("C:\\LogSettings.xml"));
                        success = true;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, including a malformed settings file, falls back to the embedded
                // settings below.
                success = false;
            }

            if (!success)
            {
                // open and read internal XML resource log settings file
                Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("GaldaLor.OM.Library.Logger.LogSettings.xml");
                XmlConfigurator.Configure(xmlStream);
                xmlStream.Close();
            }
        }

        #endregion
    }
}
