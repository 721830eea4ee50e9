/*
 * Handles LUN targets by mapping each requested action to a ZAPIUtils call on the filer and target
 * held by the base class. Bringing a LUN online checks its state first and reports the outcome to
 * both the event log and log4net. Disabling the space guarantee turns off space reservation.
 * Snapshot autodelete and any other action report failure.
 */
using System;
using System.Reflection;
using Microsoft.Win32;
using GaldaLor.OM.Library.Logger;
using log4net;
using GaldaLor.OM.Library.ZAPI;
using GaldaLor.OM.Storage.Tasks.Properties;
namespace GaldaLor.OM.Storage.Tasks
{
    public class LUNTaskClass: BaseTaskClass
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public LUNTaskClass(string filer, string lun, bool guiContextAvailable):
        base(filer,lun, guiContextAvailable)
        {
            LoggerUtils.InitializeLog4Net("");
        }

        
        /// <summary>
        /// Returns true only when the action succeeds or is already in effect; SNAPSHOT_AUTODELETE
        /// is not handled and returns false like unknown actions.
        /// </summary>
        protected override bool ProcessRequestImpl(TARGET_ACTION action)
        {
            switch (action)
            {
                case TARGET_ACTION.ONLINE:
                    return Online();
                case TARGET_ACTION.DISABLE_SPACE_GUARANTEE:
                    return SetSpaceGuaranteeDisabled();
                case TARGET_ACTION.SNAPSHOT_AUTODELETE:
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Exceptions from the storage call are logged and turned into a false result instead of
        /// being thrown on.
        /// </summary>
        private bool SetSpaceGuaranteeDisabled()
        {
            try
            {
                ZAPIUtils.SetLunSpaceReservation(filer, taskTarget, false);
                return true;
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
            }
            return false;
        }
        private bool Online()
        {
            var luns = ZAPIUtils.GetLUNList(filer, taskTarget);
            // An empty list means no LUN information was returned, so no online attempt is made.
            if (luns.Length == 0)
            {
                eventLog.WriteEntry(Resources.lunTaskNoLunInfo, System.Diagnostics.EventLogEntryType.Error, 106);
                log.Error(Resources.lunTaskNoLunInfo);
                return false;
            }
            // Only the first LUN is inspected; a null Online value counts as not online, so the
            // online call is still made.
            var lun = luns[0];
            if (lun.Online != null && lun.Online.Value)
            {
                eventLog.WriteEntry(Resources.lunTaskAlreadyOnline, System.Diagnostics.EventLogEntryType.Information, 107);
                log.Warn(Resources.lunTaskAlreadyOnline);
                return true;
            }
            string msg = "";
            // On failure, msg holds the error text written to both logs.
            bool result = ZAPIUtils.SetLUNOnline(filer, taskTarget, ref msg);
            if (!result)
            {
                eventLog.WriteEntry(msg, System.Diagnostics.EventLogEntryType.Error, 100);
                log.Error(msg);
            }
            else
            {
                eventLog.WriteEntry(Resources.lunBroughtOnlineOK, System.Diagnostics.EventLogEntryType.Information, 108);
                log.Info(Resources.lunBroughtOnlineOK);
            }
            return result;
        }
    }
}
