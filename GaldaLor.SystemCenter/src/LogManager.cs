/*
 * Routes log text, exceptions and notifications to the shared log through LogUtility, and can also
 * append them to a per-run report file or write them to the Windows event log. The shorter
 * NotifyEvent overloads fill in the machine name, an empty id or a null context and forward to the
 * host-taking overloads. Those log the message, append it to the report when a context is given,
 * and then invoke any subscribed notification handlers. The report path kept in the context ends
 * in "Running.txt": LogReport and FinalizeReport turn that suffix into a wildcard to find
 * whichever Running, Failed or OK file exists now, and FinalizeReport renames it once. Most public
 * methods swallow every exception, so a logging failure does not reach the caller.
 */
namespace GaldaLor.SystemCenter
{
    using GaldaLor.SystemCenter.Diagnostics;
    using System;
    using System.IO;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// commonly used helper functions for report file and EventLogs
    /// </summary>
    public static class LogManager
    {
        #region delegates 

        /// <summary>
        /// Signature every subscriber must match; handlers receive the host, id, message and status
        /// chosen by the NotifyEvent overload that fires them.
        /// </summary>
        public delegate void NotificationEvent(string strHost, string strId, string strMessage, ScStatus status);

        #endregion 

        #region  Private member 
        /// <summary>
        /// Multicast of all current subscribers, null when there are none; it is changed only
        /// through the eventNotify accessors.
        /// </summary>
        static NotificationEvent notificationHandlers;
        #endregion 

        #region NotificationEvents 
        public static event NotificationEvent eventNotify
        {
            // Synchronized on a static accessor locks on the type, so concurrent subscriptions
            // cannot lose each other in the read-combine-write of the field.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Combine with a null field returns the new delegate, so the first subscription
                // simply sets the field.
                notificationHandlers = (NotificationEvent)Delegate.Combine(notificationHandlers, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // When the last subscriber is removed, Remove returns null and NotifyEvent skips
                // the invoke.
                notificationHandlers = (NotificationEvent)Delegate.Remove(notificationHandlers, value);
            }
        }
        #endregion 

        #region notifyevent paths, used for asynchronous events. 

        // Thread Safe , no need for lock ( this )
        public static void NotifyEvent(string strId, string strMessage)
        {
            try
            {
                // Defaults the host to this machine's name; the status ends up as Success.
                NotifyEvent(System.Environment.MachineName, strId, strMessage);
            }
            catch (System.Exception)
            { }
            catch
            { }
        }

        // Thread Safe , no need for lock ( this )
        public static void NotifyEvent(string strHost, string strId, string strMessage)
        {
            try
            {
                // Logging comes before the handlers, so the entry is written even if a handler
                // throws. A throwing handler stops the multicast call, and the exception is
                // swallowed below.
                Log(strMessage);
                // This overload always reports ScStatus.Success.
                if (notificationHandlers != null)
                    notificationHandlers.Invoke(strHost, strId, strMessage, ScStatus.Success);
            }
            catch (System.Exception)
            { }
            catch
            { }
        }

        public static void NotifyEvent(string strMessage)
        {
            try
            {
                // The id is empty and no report is written, since there is no context.
                NotifyEvent(System.Environment.MachineName, string.Empty, strMessage);
            }
            catch (System.Exception)
            { }
            catch
            { }
        }

        public static void NotifyDebugEvent(string strMessage)
        {
            try
            {
                // Passes a null context, so Debug status reaches only the log and the handlers,
                // never a report file.
                NotifyEvent(System.Environment.MachineName, string.Empty, strMessage, null, ScStatus.Debug);
            }
            catch (System.Exception)
            { }
            catch
            { }
        }
        public static void NotifyEvent(string strId, string strMessage, ScContext context)
        {
            try
            {
                // Goes through the four-argument host overload, so the status sent to handlers is
                // Success.
                NotifyEvent(System.Environment.MachineName, strId, strMessage, context);
            }
            catch (System.Exception)
            { }
            catch
            { }
        }

        public static void NotifyEvent(string strId, string strMessage, ScContext context, ScStatus status)
        {
            try
            {
                // The only short overload that passes a caller-chosen status through to the
                // handlers.
                NotifyEvent(System.Environment.MachineName, strId, strMessage, context, status);
            }
            catch (System.Exception)
            { }
            catch
            { }
        }

        // Thread Safe , no need for lock ( this )
        public static void NotifyEvent(string strHost, string strId, string strMessage, ScContext context)
        {
            try
            {
                Log(strMessage);
                // With a context, LogReport also calls Log, so the message reaches the text log
                // again on that path.
                if (context != null)
                    LogReport(strMessage, context);
                if (notificationHandlers != null)
                    notificationHandlers.Invoke(strHost, strId, strMessage, ScStatus.Success);
            }
            catch (System.Exception)
            { }
            catch
            { }
        }

        // Thread Safe , no need for lock ( this ) 
        public static void NotifyEvent(string strHost, string strId, string strMessage, ScContext context, ScStatus status)
        {
            try
            {
                Log(strMessage);
                if (context != null)
                    LogReport(strMessage, context);
                // Unlike the overload above, this forwards the caller's status instead of Success.
                if (notificationHandlers != null)
                    notificationHandlers.Invoke(strHost, strId, strMessage, status);
            }
            catch (System.Exception)
            { }
            catch
            { }
        }

        public static void NotifyEvent(string strMessage, ScContext context)
        {
            try
            {
                // Machine name and an empty id, with the report written when the context is not
                // null.
                NotifyEvent(System.Environment.MachineName, string.Empty, strMessage, context);
            }
            catch (System.Exception)
            { }
            catch
            { }
        }

        #endregion notifyevnet parths. 

        #region Single text logging - no need to have  LogMessageType 
        
        public static void Log(string strMessage, System.Exception ex)
        {
            // Two separate writes, the message and then the formatted exception; each swallows its
            // own errors.
            Log(strMessage);
            Log(ex);
        }

        // Thread Safe , no need for lock ( this )
        public static void Log(string strMessage)
        {
            try
            {
                // A null message becomes empty so WriteLog always receives a string.
                if (strMessage == null )
                    strMessage = string.Empty;
                LogUtility.WriteLog(strMessage);
            }
            catch (System.Exception)
            { }
            catch
            { }
        }
        // now Thread Safe , no need for lock ( this )
        public static void Log(System.Exception ex)
        {
            try
            {
                // Uses ScExceptionHandler.Format, whereas LogEx and the LogReport overloads use
                // FormatEx.
                LogUtility.WriteLog(ScExceptionHandler.Format(ex));
            }
            catch (System.Exception)
            { }
            catch
            { }
        }
        #endregion

        #region logging and eventogging
        
        public static void LogWindowsEvent(string message, ScEventType type, int EventID, byte[] data)
        {
            // On the call that has to create the source, the message is not written; only later
            // calls write entries. Nothing here catches exceptions, so event-log errors reach the
            // caller.
            if (!EventLog.SourceExists(ScEventName.EventSource))
            {
                EventLog.CreateEventSource(ScEventName.EventSource, ScEventName.EventLogName);
            }
            else
            {
                // The integer value of the ScEventType picks an entry by position, for example 2
                // selects Information. A value outside 0 to 4 throws IndexOutOfRangeException.
                EventLogEntryType[] entryTypes = new EventLogEntryType[]
				{
					EventLogEntryType.Error,
					EventLogEntryType.FailureAudit,
					EventLogEntryType.Information,
					EventLogEntryType.SuccessAudit,
					EventLogEntryType.Warning
				};

                EventLog eventLog = new EventLog();
                eventLog.Source = ScEventName.EventSource;
                // Category is fixed at 0, and the raw data bytes are attached to the entry as
                // given.
                eventLog.WriteEntry(message, entryTypes[(int)type], EventID, 0, data);
            }
        }
        #endregion logging and eventlogging
        #region 

        public static void LogEx(string strMessage, System.Exception ex)
        {
            // The message is written through Log, then the exception through LogEx with FormatEx
            // formatting.
            Log(strMessage);
            LogEx(ex);
        }
        // Thread Safe , no need for lock ( this )
        public static void LogEx(System.Exception ex)
        {
            try
            {
                LogUtility.WriteLog(ScExceptionHandler.FormatEx(ex));
            }
            catch (System.Exception)
            {
            }
            catch
            {
            }
        }
        #endregion

        #region Thread Safe logging

        public static void Log( eLogLevel msglevel , string Scessage)
        {
            try
            {
                // The level is passed with the message; LogUtility decides what it does with it.
                LogUtility.WriteLog(msglevel, Scessage);
            }
            catch ( System.Exception )
            { }
            catch 
            { }
        }
        // Thread Safe no need for lock 
        public static void Log ( eLogLevel msglevel , string Scessage , params object[]pa )
        {
            try
            {
                // The format arguments are handed unchanged to LogUtility, which does the
                // formatting.
                LogUtility.WriteLog(msglevel, Scessage, pa);
            }
            catch (System.Exception)
            { }
            catch
            { }
        }

        #endregion

        #region FinalizeReport
        /// <summary>
        /// Renames the Running report to Failed or OK and updates the context. It does nothing with
        /// a null context, with a report already finalized, or with any status other than the exact
        /// strings "Failed" and "OK".
        /// </summary>
        public static void FinalizeReport(string status, ScContext context)
        {
            try
            {
                if (context == null)
                    return;
                LogUtility.WriteLog("Finalizing Report Status :  " + status);
                // Reads the report path stored in the context under the report key.
                string reportfilepath = context[ScKeys._report, Types._str];
                // this logfile was initially saved with the postfix "Running.txt"
                // we shall now replace that to either Failed.txt or OK.txt
                string file = reportfilepath.Substring(reportfilepath.LastIndexOf(@"\") + 1).Replace("Running.txt", "*.txt");
                reportfilepath = reportfilepath.Substring(0, reportfilepath.LastIndexOf(@"\"));
                // With no match, the error is logged and the context is left as it was.
                if (Directory.GetFiles(reportfilepath, file).Count() == 0)
                {
                    LogUtility.WriteLog("Error : no log file found:  " + reportfilepath +  @"\" + file);
                    return;
                }
                string[] files = Directory.GetFiles(reportfilepath, file);
                // Directory.GetFiles does not guarantee order, so if several names match the
                // pattern, any of them may be used.
                string actualfilepath = files[0];
                // A report already marked Failed or OK is never renamed again, so repeated calls
                // are no-ops.
                if (actualfilepath.EndsWith("Failed.txt" ))
                {
                    LogUtility.WriteLog("Already failed  ,  Status : " + status);
                    return;
                }
                if ( actualfilepath.EndsWith ( "OK.txt" ))
                {
                    LogUtility.WriteLog("Already OK  Status :  " + status);
                    return;
                }
                if ( status == "Failed")
                {
                    string oldfile = context[ScKeys._report, Types._str];
                    // Replace changes every "Running.txt" in the full path, and the move uses the
                    // context path rather than the matched file.
                    string newfile = oldfile.Replace("Running.txt", "Failed.txt");
                    Log ( "renaming file " + oldfile + " to " + newfile);
                    File.Move(oldfile , newfile );
                    // Storing the new name keeps later report writes and lookups pointing at the
                    // renamed file.
                    context[ScKeys._report, Types._str] = newfile; 
                }
                if ( status == "OK")
                {
                    string oldfile = context[ScKeys._report, Types._str];
                    string newfile = oldfile.Replace("Running.txt", "OK.txt");
                    Log ( "renaming file " + oldfile + " to " + newfile);
                    File.Move(oldfile , newfile );
                    context[ScKeys._report, Types._str] = newfile ; 
                }
            }
            catch (System.Exception ex)
            {
                Log("Exception in Finalize report " + ex.Message);
            }
            catch 
            {
                Log("Exception in Finalize report.");
            }
        }

        #endregion FinalizeReport 
        #region Report Logging paths 
        public static void LogReport(string strMessage, System.Exception ex, ScContext context)
        {
            try
            {
                // The message and the FormatEx text are joined by a newline and a space, then
                // logged and appended as one entry.
                string str = string.Format("{0}\n {1}", strMessage, ScExceptionHandler.FormatEx(ex));
                Log(str);
                if (context == null)
                    return;
                // The report path comes from the context; LogReport(string, string) finds the
                // actual file.
                LogReport(str, context[ScKeys._report, Types._str]);
            }
            catch (System.Exception)
            { }
            catch
            {}
        }

        public static void LogReport(System.Exception ex, ScContext context)
        {
            try
            {
                // Without a context, the formatted exception goes only to the text log.
                string str = ScExceptionHandler.FormatEx(ex);
                Log(str);
                if (context == null)
                    return;
                LogReport(str, context[ScKeys._report, Types._str]);
            }
            catch (System.Exception)
            { }
            catch
            { }
        }

        public static void LogReport(string strMessage, ScContext context)
        {
            try
            {
                Log(strMessage);
                if (context == null)
                    return;
                // An empty report path in the context skips the file write but still logs the
                // message.
                LogReport(strMessage, context[ScKeys._report, Types._str]);
            }
            catch (System.Exception)
            { }
            catch
            { }
        }

        // Thread Safe , no need for lock ( this )
        public static void LogReport(string strMessage, string path)
        {
            try
            {
                // A null message writes nothing anywhere; an empty path skips only the report
                // file.
                if (strMessage != null && !string.IsNullOrEmpty(path))
                {
                   // The same wildcard lookup as FinalizeReport, so appends keep reaching the
                   // report after it becomes Failed or OK.
                   string file = path.Substring ( path.LastIndexOf(@"\") + 1 ).Replace( "Running.txt" , "*.txt" ) ;
                    path = path.Substring(0 , path.LastIndexOf(@"\") ) ;
                   if ( Directory.GetFiles( path , file ).Count() == 0 )
                   {
                    LogUtility.WriteLog("Error : no log file found:  " + path + @"\"+  file ) ;
                    return ;
                   }
                   string [] files = Directory.GetFiles ( path , file ) ;
                   string actualfilepath = files [ 0 ] ;
                    // Each report line is prefixed with Tag() and ended with the platform newline.
                    File.AppendAllText(actualfilepath, Tag() + strMessage + Environment.NewLine);
                }
                
                // The message is logged after the report append, and also when the file write was
                // skipped.
                if (strMessage != null)
                    Log(strMessage);
            }
            catch (System.Exception)
            { }
            catch
            { }
        }
        #endregion report paths 

        #region utility functions 

        /// <summary>
        /// Builds a prefix such as "[&lt;local time&gt;, (7)] ", where 7 is the managed thread id.
        /// The time uses the current culture's default DateTime format, and any failure yields an
        /// empty string.
        /// </summary>
        public static string Tag()
        {
            try
            {
                string now = DateTime.Now.ToString();
                string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
                string htt = string.Format("[{0}, ({1})] ", now, threadId);
                return htt;

            }
            catch (Exception)
            {
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
