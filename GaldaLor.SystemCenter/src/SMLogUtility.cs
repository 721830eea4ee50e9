/*
 * LogUtility is a file logger shared through one static instance: GetUniqueInstance builds it on
 * the first call, and the static WriteLog overloads forward to it but do nothing before then. Each
 * write filters by level, reopens the log beside the executing assembly, rolls it into numbered
 * backups at MAX_LENGTH, appends one stamped line and closes the file. Registry values under
 * LOGFILEKEY set the backup count and can clear scrambling. While scambled is true the file uses
 * .dat, starts with marker.markerdata, and every byte of each line is XORed with marker.key.
 */
using System;
using System.IO;
using System.Text;
using System.Configuration;
using System.Diagnostics;
using System.Threading;
using RegSystem = System.Configuration;
using System.Reflection;
using Microsoft.Win32;

namespace GaldaLor.SystemCenter
{
    #region Class
    public class marker
    {
        public static byte[] markerdata = new byte[] { 0xF7, 0x50, 0xE6, 0xC3, 0x38, 0xEE, 0x11, 0xD1, 0x85, 0xE5, 0x00, 0xC0, 0x4F, 0xC2, 0x95, 0xEE };
        public static byte key = 0x87;

    }

    public class LogContstants
    {
        public static string LOGFILECOUNT = "LogFileCount";
        public static string LOGFILESCRAMBLE = "scramble";
        public static string LOGFILEKEY = "System\\CurrentControlSet\\Services\\SnapMgrServiceHost\\Parameters";
    }

    public class LogUtility
    {
        #region Constants
        private static long MAX_LENGTH = 20971520;// 20 * 1024 * 1024 =20M
        #endregion
        /// <summary>
        /// WriteLine holds this lock around its close, reopen, write and close steps, so two
        /// threads using this instance cannot share the stream at once.
        /// </summary>
        object obj = new object();
        #region Fields
        private FileStream Writer;
        private string fileName;
        private string szFullFileName;
        private string sdir;
        public bool scambled;

        /// <summary>
        /// Number of backup slots BackpLogFile walks; it stays 20 unless the registry gives a
        /// positive LogFileCount.
        /// </summary>
        private int MaxLogFiles = 20;
        #endregion

        #region Properties
        public System.Diagnostics.TraceLevel ApplogLevel
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        static LogUtility uniqueInstance;

        /// <summary>
        /// sFileName matters only on the call that creates the instance; later calls get the first
        /// logger, whatever name they pass.
        /// </summary>
        public static LogUtility GetUniqueInstance(string sFileName)
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new LogUtility(sFileName);
            }
            return uniqueInstance;
        }

        /// <summary>
        /// Messages sent before GetUniqueInstance has run are dropped, and this overload always
        /// logs at eLogLevel.Error.
        /// </summary>
        public static void WriteLog(string sMessage)
        {
            if (uniqueInstance != null)
                uniqueInstance.WriteLine(eLogLevel.Error, sMessage);
        }

        public static void WriteLog(eLogLevel msglevel, string sMessage)
        {
            if (uniqueInstance != null)
                uniqueInstance.WriteLine(msglevel, sMessage);
        }

        public static void WriteLog(eLogLevel msglevel, string sMessage, params object[] pa)
        {
            if (uniqueInstance != null)
            {
                sMessage = ReplaceParams(sMessage, pa);
                uniqueInstance.WriteLine(msglevel, sMessage);
            }
        }

        /// <summary>
        /// Replaces {i} placeholders in plain text, without string.Format rules. A null element in
        /// pa is replaced with an empty string.
        /// </summary>
        private static string ReplaceParams(string str, params object[] pa)
        {
            if (pa != null)
            {
                for (int i = 0; i < pa.Length; i++)
                {
                    // Example: "{0} of {1}" with 3 and 5 gives "3 of 5"; a "{2}" with no matching
                    // argument stays in the text as written.
                    str = str.Replace("{" + i + "}", Convert.ToString(pa[i]));
                }
            }
            return str;
        }

        /// <summary>
        /// Reads the registry first, so MaxLogFiles and the scramble flag are set before the path
        /// is built. The path is the folder of the assembly holding this class plus the file name.
        /// </summary>
        private LogUtility(string sFileName)
        {
            ApplogLevel = TraceLevel.Verbose;
            fileName = sFileName;
            Writer = null;

            ReadRegValues();

            string szexeFullFileName = Assembly.GetExecutingAssembly().Location;

            sdir = Path.GetDirectoryName(szexeFullFileName);
            // The .log to .dat swap happens only here; later changes to scambled change the
            // encoding but not szFullFileName.
            if (scambled == true)
            {
                fileName = fileName.Replace(".log", ".dat");
            }
            szFullFileName = sdir + "\\" + fileName;
            WriteLine(eLogLevel.Error, "Application Trace level is " + ApplogLevel.ToString());
        }

        #endregion

        #region Methods
        /// <summary>
        /// Builds the date, the 12-hour time to the second, a colon and three-digit milliseconds (7
        /// ms becomes 007), then the process id, managed thread id and message.
        /// </summary>
        private string FormatMessage(string szLogMessage)
        {
            
            string szCurrentTime;
                DateTime dtCurrent = DateTime.Now;
                // Format of the date 
                string sDateFormat = "MM/dd/yyyy hh:mm:ss";
                // Prepare the stamp
                szCurrentTime = dtCurrent.ToString(sDateFormat) + ":" + dtCurrent.Millisecond.ToString("000");

            szCurrentTime = szCurrentTime + " :  ProcessID= " + Process.GetCurrentProcess().Id + " ThreadID= " + Thread.CurrentThread.ManagedThreadId + " " + szLogMessage; 
            return szCurrentTime;
        }

        private void Close()
        {
            if (Writer != null)
            {
                Writer.Flush();
                Writer.Close();
                Writer = null;
            }
        }
        /// <summary>
        /// Leaves Writer open in one of three ways. A missing file is created. A file of at least
        /// MAX_LENGTH bytes is backed up and replaced by a new one. Any other file is opened for
        /// append, and no marker is written again.
        /// </summary>
        private void CreateStreamWriter()
        {
            FileInfo file = new FileInfo(szFullFileName);
            if (!file.Exists)
            {
                CreateNewfile(file);
            }
            else
            {
                long filelength = file.Length;
                if (filelength >= MAX_LENGTH)
                {
                    BackpLogFile(file);
                    CreateNewfile(file);
                }
                else
                {
                    Writer = file.Open(FileMode.Append, FileAccess.Write);
                }
            }

        }

        /// <summary>
        /// A missing or non-positive count keeps the default. Only a scramble value of exactly 0
        /// changes the flag, and no value read here sets it to true.
        /// </summary>
        public void ReadRegValues()
        {
            int rValue = ReadRegValue(LogContstants.LOGFILECOUNT);

            if (rValue > 0)
            {
                MaxLogFiles = rValue;
            }

            int scrambleValue = ReadRegValue(LogContstants.LOGFILESCRAMBLE);
            if (scrambleValue == 0)
            {
                scambled = false;
            }
        }

        /// <summary>
        /// Returns -1 when the subkey is absent, the value is absent (ToString on null throws and
        /// is caught), or the text is not a base-10 integer.
        /// </summary>
        public int ReadRegValue(string paramName)
        {
            int nreturnValue = -1;
            try
            {
                RegistryKey regKey = Registry.LocalMachine;
                {
                    regKey = regKey.OpenSubKey(LogContstants.LOGFILEKEY);
                    if (regKey == null)
                        return nreturnValue;
                    string regValue = regKey.GetValue(paramName).ToString();
                    if (!String.IsNullOrEmpty(regValue))
                    {
                        nreturnValue = Convert.ToInt32(regValue, 10);
                    }
                }
            }
            catch (Exception e)
            {
                // These calls also run during construction; uniqueInstance is still null then, so
                // they write nothing.
                LogUtility.WriteLog("objReadParametersValue failed reason = " + e.Message);                
            }
            finally
            {
                LogUtility.WriteLog("objReadParametersValue finished");                
            }

            return nreturnValue;
        }

        private void BackpLogFile(FileInfo file)
        {
            try
            {
                Close();
                string fileextension = scambled==true?".dat":".log"; 
                if (MaxLogFiles > 0)
                {
                    // Walks the slots from MaxLogFiles-1 down to 0, and destfile holds the name
                    // from the previous step. With 20 slots and app.log, app019.log is deleted,
                    // app018.log moves to app019.log, and so on up to app001.log, which moves to
                    // app002.log. At i=0 the live file is copied to app001.log and deleted, so
                    // slot 000 is never filled.
                    string destfile = "";
                    //delete thelast log file if exists
                    for (int i = (MaxLogFiles - 1); i >= 0; i--)
                    {
                        string sourcefilename = Path.GetFileNameWithoutExtension(file.Name) + (String.Format("{0:000}", i)) + fileextension;
                        string sourcefile = sdir + "\\" + sourcefilename;
                        FileInfo filetemp = new FileInfo(sourcefile);
                        try
                        {
                            if (i == 0)
                            {
                                file.CopyTo(destfile);
                                file.Delete();
                            }
                            else
                            {
                                if (filetemp.Exists)
                                {
                                    if (destfile != "")
                                        filetemp.CopyTo(destfile);
                                    filetemp.Delete();
                                }
                            }
                            destfile = sourcefile;
                        }
                        catch (Exception)
                        {
                            // A failed step skips the destfile update. With MaxLogFiles at 1,
                            // copying to an empty name throws, so the live file stays in place and
                            // CreateNewfile then truncates it.
                            continue;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return;
        }
        /// <summary>
        /// file.Create overwrites any existing file, and in scrambled mode the marker becomes its
        /// first bytes.
        /// </summary>
        private void CreateNewfile(FileInfo file)
        {
            Writer = file.Create();
            if (scambled == true)
            {
                Writer.Write(marker.markerdata, 0, marker.markerdata.Length);
            }

        }
        /// <summary>
        /// Both branches append CRLF before encoding. UTF8Encoding(true) only affects GetPreamble,
        /// so GetBytes writes no byte-order mark in either mode.
        /// </summary>
        private void WriteText(string message)
        {
            byte[] msg;
            if (scambled == true)
            {
                System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                msg = encoding.GetBytes(message + "\r\n");
                int i = 0;
                foreach (byte ch in msg)
                {
                    msg[i++] = (byte)(ch ^ marker.key);
                }
            }
            else
            {
                System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding(true);
                msg = encoding.GetBytes(message + "\r\n");
            }

            Writer.Write(msg, 0, msg.Length);
        }

        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }



        /// <summary>
        /// A message passes when ApplogLevel is not Off and the eLogLevel number does not exceed
        /// the TraceLevel number (Error is 1, Verbose is 4). The file is open only for the duration
        /// of one write, and exceptions go to Trace without being rethrown.
        /// </summary>
        private void WriteLine(eLogLevel msglevel, string sMessage)
        {
            if (ApplogLevel == System.Diagnostics.TraceLevel.Off)
            {
                return;
            }
            
            if ((int)msglevel <= (int)ApplogLevel)
            {
                lock (obj)
                {
                    try
                    {
                        // Only these two exact spellings are replaced with " . "; other casings
                        // pass through unchanged.
                        sMessage = sMessage.Replace("GaldaLor", " . ");
                        sMessage = sMessage.Replace("galdalor", " . ");

                        Close();
                        CreateStreamWriter();
                        string str = FormatMessage(sMessage);
                        WriteText(str);
                        Writer.Flush();
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(e.Message);
                        Close();
                    }
                    finally
                    {
                        Close();
                    }
                }
            }
        }
        #endregion
    }
    #endregion
}
