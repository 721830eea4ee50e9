/*
 * Carries out volume-level actions on a storage controller through ZAPIUtils calls: automatic
 * growth settings, deduplication, one-off growth of a nearly full volume, bringing a volume
 * online, and setting the try_first option. ProcessRequestImpl picks the action. For autosize and
 * dedupe, the guiContextAvailable flag chooses between two paths. The interactive path shows
 * WinForms settings dialogs and message boxes and loops until the user cancels or a change is
 * applied. The unattended path applies fixed settings and reports each outcome to eventLog. Every
 * path writes to the log4net logger; the controller is the filer field and the volume name is
 * taskTarget.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using log4net;

using GaldaLor.OM.Library.ZAPI;
using GaldaLor.OM.Server.Utility;
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.License;
using GaldaLor.Ontapi.Filer.Volume;

namespace GaldaLor.OM.Storage.Tasks
{
    /// <summary>
    /// Runs one volume action against the controller and volume passed to the constructor, with the
    /// flag deciding whether dialogs may be shown.
    /// </summary>
    public class VolumeTaskClass : BaseTaskClass
    {
        /// <summary>
        /// One logger shared by all instances, named after this class.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public VolumeTaskClass(string filer, string vol, bool guiContextAvailable)
            : base(filer, vol, guiContextAvailable)
        {
            // Log4net is set up at construction, so it is ready before ProcessRequestImpl or any
            // action method logs.
            LoggerUtilsClass.InitializeLog4Net("");
        }

        /// <summary>
        /// Maps an action to its handler and returns that handler's result; an action not listed
        /// here returns false without contacting the controller.
        /// </summary>
        protected override bool ProcessRequestImpl(TARGET_ACTION action)
        {
            switch (action)
            {
                // With a GUI the user edits autosize in a dialog; without one, autosize is
                // switched on with null max size and increment.
                case TARGET_ACTION.AUTOSIZE:
                    if (guiContextAvailable)
                        return Autosize();
                    else
                        return EnableAutosize();

                // With a GUI the user toggles dedupe in a dialog; without one, dedupe is enabled
                // and started if the license check passes.
                case TARGET_ACTION.DEDUPE:
                    if (guiContextAvailable)
                        return Dedupe();
                    else
                        return EnableDedupe();

                // Rightsize, Online and the snapshot option never show dialogs, whatever the GUI
                // flag says.
                case TARGET_ACTION.RIGHTSIZE:
                    return Rightsize();

                case TARGET_ACTION.ONLINE:
                    return Online();

                case TARGET_ACTION.SNAPSHOT_AUTODELETE:
                    return setSnapshotAutoDelete();

                default:
                    return (false);
            }
        }

        /// <summary>
        /// Sets the volume's guarantee option to none; any exception from the call is logged and
        /// turns into false.
        /// </summary>
        private bool setGuaranteeNone()
        {
            try
            {
                ZAPIUtils.SetVolumeOption(filer, taskTarget, "guarantee", "none");
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the volume option try_first to snap_delete; an exception is logged with its stack
        /// and reported as false instead of propagating.
        /// </summary>
        private bool setSnapshotAutoDelete()
        {
            try
            {
                ZAPIUtils.SetVolumeOption(filer, taskTarget, "try_first", "snap_delete");
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Switches autosize on for the volume; passing null for max size and increment leaves
        /// those values to the controller call.
        /// </summary>
        private bool EnableAutosize()
        {
            string statusMessage = "";

            // On failure the call fills statusMessage, which is what gets logged.
            bool bSuccess = ZAPIUtils.SetVolumeAutosizeInfo(filer, taskTarget, true, null, null, ref statusMessage);

            if (!bSuccess)
            {
                log.Error(statusMessage);
            }
            else
            {
                log.Info(Properties.Resources.volTaskAutosizeUpdatedOK);
            }
            return bSuccess;
        }
        /// <summary>
        /// Grows the volume so that its used space becomes 85% of the new size; it never shrinks a
        /// volume and it skips SnapMirror sources.
        /// </summary>
        private bool Rightsize()
        {
            log.Debug("Entering Rightsize");
            VolumeInfo[] volumeList = ZAPIUtils.GetVolumeList(filer, taskTarget);
            // The lookup must match exactly one volume; zero or several matches abort with false.
            if (volumeList.Length != 1)
            {
                log.Error("Volume not found");
                return false;
            }
            VolumeInfo volInfo = volumeList[0];

            // A failure while checking SnapMirror status is only logged, and the resize continues
            // as if the volume were not a source.
            try
            {
                if (ZAPIUtils.IsVolumeSnapMirrorSource(filer, volInfo.Name))
                {
                    log.Info(string.Format(Properties.Resources.InfoMessageSkipGrowVolumeSize, volInfo.Name));
                    // A SnapMirror source is left unchanged and counts as success.
                    return true;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);             
            }

            // Both a usage figure and a volume that is not offline are required before any size is
            // computed.
            if (volInfo.PercentageUsed == null || volInfo.State.Contains("offline"))
            {
                log.Error("Volume offline or percentage used not available");
                return false;
            }

            VolumeSizeResult volSize = ZAPIUtils.GetVolumeSize(filer, taskTarget);
            if (volSize == null)
            {
                log.Error("Failed to get volume size");
                return false;
            }
            // The size string from the controller is turned into bytes; an unparseable string
            // yields 0.
            decimal currentSize = ConvertVolumeSizeStringToBytes(volSize);
            
            // PercentageUsed is a whole percent, so 93 becomes 0.93.
            decimal percentUsed = (decimal)volInfo.PercentageUsed.Value / 100.0M;

            // Dividing by 0.85 gives the growth factor that brings usage down to 85%; 0.93 / 0.85
            // ≈ 1.0941.
            decimal newPercentageUsed = percentUsed / 0.85M;

            // A factor of 1 or less means usage is already at or below 85%, so nothing is changed
            // and false is returned.
            if (newPercentageUsed <= 1.0M)
            {
                log.Warn("Will not shrink volume");
                return false;
            }

            // Example: 107374182400 bytes at 93% used gives about 117479987802 bytes, so the delta
            // is about 10105805402 bytes.
            decimal newSize = currentSize * newPercentageUsed;

            decimal delta = newSize - currentSize;

            // Convert.ToInt64 rounds to the nearest whole value, so the example delta of
            // 9868950.588 KiB becomes 9868951.
            Int64 kibibytes = Convert.ToInt64(delta / 1024);

            // The leading plus makes this a relative grow by the computed number of kilobytes, for
            // example "+9868951k".
            String resizeParam = "+" + kibibytes + "k";

            try
            {
            ZAPIUtils.SetVolumeSize(filer, taskTarget, resizeParam);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message,ex);
                return false;
            }            
            return true;
        }

        /// <summary>
        /// Reads the leading digits of VolumeSize and scales them by the unit letter at the end of
        /// the string, comparing case-insensitively.
        /// </summary>
        private decimal ConvertVolumeSizeStringToBytes(VolumeSizeResult sizeInfo)
        {
            string vsize = sizeInfo.VolumeSize;
            // Only the digits at the start are used; a string that does not start with a digit
            // returns 0.
            Match m = Regex.Match(vsize, "^([0-9]+)");
            if (!m.Success)
            {
                return 0;
            }
            long size = 0;
            try
            {
                // A digit run too long for a long throws here and is logged, returning 0.
                size = long.Parse(m.Groups[1].Value);
            }
            catch (Exception)
            {
                log.Error("Failed to determine volume size: " + vsize);
                return 0;
            }
            // Only the final character is checked, so "20g" becomes 20 × SCOMUtilsClass.GB.
            if (vsize.EndsWith("k",StringComparison.InvariantCultureIgnoreCase))
            {
                size *= SCOMUtilsClass.KB;
            }
            else if    (vsize.EndsWith("m", StringComparison.InvariantCultureIgnoreCase))
            {
                size *= SCOMUtilsClass.MB;
            }
            else if (vsize.EndsWith("g", StringComparison.InvariantCultureIgnoreCase))
            {
                size *= SCOMUtilsClass.GB;
            }
            else if (vsize.EndsWith("t", StringComparison.InvariantCultureIgnoreCase))
            {
                size *= SCOMUtilsClass.TB;
            }
            else if (vsize.EndsWith("p", StringComparison.InvariantCultureIgnoreCase))
            {
                size *= SCOMUtilsClass.PB;
            }
            else
            {
                //no unit assumes k or kb
                size *= SCOMUtilsClass.KB;
            }
            return Convert.ToDecimal(size);
        }

        /// <summary>
        /// Interactive autosize editing: loads current size and autosize settings, shows the
        /// dialog, validates the input and applies it. The dialog reopens whenever the controller
        /// rejects the change.
        /// </summary>
        private bool Autosize()
        {
            // Without size data the dialog cannot be filled, so the user sees an error and the
            // task fails.
            VolumeSizeResult size = ZAPIUtils.GetVolumeSize(filer,taskTarget);
            if (size == null)
            {
                MessageBox.Show(Properties.Resources.volTaskNoVolumeInfo,
                Properties.Resources.error, MessageBoxButtons.OK,
                MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                log.Error(Properties.Resources.volTaskNoVolumeInfo);
                return false;
            }
            VolumeAutosizeGetResult autosize = null;

            // An internal error from the controller is shown and ends the task. Any other
            // exception only logs a warning and leaves autosize null, which the next check turns
            // into an error.
            try
            {
                autosize = ZAPIUtils.GetVolumeAutosizeInfo(filer, taskTarget);
            }
            catch(ErrnoException.EINTERNALERROR interr)
            {
                MessageBox.Show(interr.Message, Properties.Resources.error, MessageBoxButtons.OK,
                MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                log.Error(Properties.Resources.ErrorMessageAutosizeNotSupportInSMVolume, interr);
                return false;
            }
            catch (Exception ex)
            {
                log.Warn("Failed to get autosize info", ex );
            }

            if (autosize == null)
            {
                MessageBox.Show(Properties.Resources.volTaskNoAutosizeSettings,
                Properties.Resources.error, MessageBoxButtons.OK,
                MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                log.Error(Properties.Resources.volTaskNoAutosizeSettings);
                return false;
            }

            // The dialog is given the controller name, the volume, and both data sets before it is
            // first shown.
            VolumeAutosizeSettingsDialog autosizeSettingsDialog = new VolumeAutosizeSettingsDialog();

            autosizeSettingsDialog.Controller = filer.Name;
            autosizeSettingsDialog.Volume = taskTarget;

            autosizeSettingsDialog.InitializeWithSizeData(size);
            autosizeSettingsDialog.InitializeWithAutosizeData(autosize);                
            bool bSuccess = true;
            bool iterate = true;
            bool bEnableAutosize;
            string increment = null;
            string maxSize = null;
            // Outer loop: it repeats only when the controller rejects the settings, so the user
            // can correct them in the same dialog.
            do
            {
                iterate = true;
                // Inner loop: the dialog reopens until the max size and increment strings both
                // convert, or until the user cancels.
                do
                {
                    bSuccess = true;
                    autosizeSettingsDialog.ShowDialog();
                    if (autosizeSettingsDialog.Cancelled)
                    {
                        // Cancelling counts as success, since nothing was changed.
                        return true;
                    }

                    bEnableAutosize = autosizeSettingsDialog.VolumeAutosizeEnabled;
                    // These are reset on every pass, so disabling autosize sends nulls rather than
                    // values from an earlier attempt.
                    increment = null;
                    maxSize = null;
                    if (bEnableAutosize)
                    {
                        if (!autosizeSettingsDialog.GetZAPIVolumeMaxSizeString(out maxSize))
                        {
                            MessageBox.Show(Properties.Resources.volTaskInvalidMaxSize,
                            Properties.Resources.error, MessageBoxButtons.OK,
                            MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            bSuccess = false;
                        }
                        if (!autosizeSettingsDialog.GetZAPIVolumeSizeIncrementString(out increment))
                        {
                            MessageBox.Show(Properties.Resources.volTaskInvalidIncrementSize,
                            Properties.Resources.error, MessageBoxButtons.OK,
                            MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            bSuccess = false;
                        }
                    }
                } while (!bSuccess);

                string statusMessage = "";

                // statusMessage is filled by the call when it fails and is shown to the user as
                // well as logged.
                bSuccess = ZAPIUtils.SetVolumeAutosizeInfo(filer, taskTarget, bEnableAutosize,
                        maxSize,
                        increment,
                        ref statusMessage);
                if (!bSuccess)
                {
                    log.Error(statusMessage);
                    MessageBox.Show(statusMessage,Properties.Resources.error, MessageBoxButtons.OK,
                    MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    // Clearing iterate makes the outer loop run again, reopening the dialog.
                    iterate = false;
                }
                else
                {
                    log.Info(Properties.Resources.volTaskAutosizeUpdatedOK);
                }
                
            } while (!iterate);

            // The loop can only be left by cancelling or by a successful update, so the method
            // returns true at this point.
            return true;
        }

        /// <summary>
        /// Interactive dedupe toggle: checks the a_sis license, loads the volume's SIS data into
        /// the dialog, then enables and starts, or stops and disables, as the user chooses.
        /// </summary>
        private bool Dedupe()
        {
            LicenseInfo[] licenses = ZAPIUtils.GetLicenseList(filer);
            if (licenses.Length == 0)
            {
                MessageBox.Show(Properties.Resources.volTaskNoLicenseInfo,
                Properties.Resources.error, MessageBoxButtons.OK,
                MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                log.Error(Properties.Resources.volTaskNoLicenseInfo);
                return false;
            }

            bool bDedupeLicensed = false;
            // Only the first a_sis entry is checked. A null or false IsLicensed ends the search
            // with dedupe treated as unlicensed.
            foreach (LicenseInfo lic in licenses)
            {
                if (lic.Service.Equals("a_sis", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (lic.IsLicensed == null)
                    {
                        break;
                    }
                    if (!lic.IsLicensed.Value)
                        break;
                    bDedupeLicensed = true;
                    break;
                }
            }

            if (!bDedupeLicensed)
            {
                MessageBox.Show(Properties.Resources.volTaskNoDedupeLicense, Properties.Resources.error, MessageBoxButtons.OK,
                           MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                log.Error(Properties.Resources.volTaskNoDedupeLicense);
                return false;
            }
            VolumeInfo[] volumeList = ZAPIUtils.GetVolumeList(filer, taskTarget);
            if (volumeList.Length == 0)
            {
                MessageBox.Show(Properties.Resources.volTaskNoVolumeInfo, Properties.Resources.error, MessageBoxButtons.OK,
                          MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                log.Error(Properties.Resources.volTaskNoVolumeInfo);
                return false;
            }
            // When the lookup returns several volumes, only the first one is used.
            VolumeInfo volInfo = volumeList[0];


            VolumeDedupeSettingsDialog dedupeSettingsDialog = new VolumeDedupeSettingsDialog();

            dedupeSettingsDialog.Controller = filer.Name;
            dedupeSettingsDialog.Volume = taskTarget;

            dedupeSettingsDialog.InitializeWithSisData(volInfo.Sis);

            bool bSuccess = true;
            bool iterate = true;
            bool bEnableDedupe;
            do
            {
                iterate = true;
                // bSuccess is set to true before the loop test, so this inner loop shows the
                // dialog exactly once per outer pass.
                do
                {
                    bSuccess = true;
                    dedupeSettingsDialog.ShowDialog();
                    if (dedupeSettingsDialog.Cancelled)
                    {
                        return true;
                    }

                    bEnableDedupe = dedupeSettingsDialog.VolumeDedupeEnabled;
                }
                while (!bSuccess);

                // An unchanged setting is logged as a warning and ends the task as a success,
                // without calling the controller.
                if (!dedupeSettingsDialog.SettingChanged())
                {
                    log.Warn(Properties.Resources.WarnMessageNoSettingChanged);
                    return true;
                }

                string statusMessage = "";
                bSuccess = true;
                if (bEnableDedupe)
                {
                    // Dedupe is started only after enable succeeds. A failure in either step shows
                    // the message and reopens the dialog.
                    bSuccess = ZAPIUtils.SisEnable(filer, taskTarget, ref statusMessage);
                    if (!bSuccess)
                    {
                        MessageBox.Show(statusMessage, Properties.Resources.error, MessageBoxButtons.OK,
                           MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        log.Error(statusMessage);
                        iterate = false;
                    }
                    else
                    {
                        bSuccess = ZAPIUtils.SisStart(filer, taskTarget, true, ref statusMessage);
                        if (!bSuccess)
                        {
                            log.Error(statusMessage);
                            MessageBox.Show(statusMessage, Properties.Resources.error, MessageBoxButtons.OK,
                           MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            iterate = false;
                        }
                    }
                }
                else
                {
                    // A stop is sent only when the dialog reports a status other than idle;
                    // disable follows either way.
                    if (!dedupeSettingsDialog.DedupeStatus.Equals("idle", StringComparison.InvariantCultureIgnoreCase))
                    {
                        bSuccess = ZAPIUtils.SisStop(filer, taskTarget, ref statusMessage);
                        if (!bSuccess)
                        {
                            log.Error(statusMessage);
                            MessageBox.Show(statusMessage, Properties.Resources.error, MessageBoxButtons.OK,
                           MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                    }
                    bSuccess = ZAPIUtils.SisDisable(filer, taskTarget, ref statusMessage);
                    // Failures on the disable path are shown and logged but leave iterate true, so
                    // the dialog does not reopen.
                    if (!bSuccess)
                    {
                        log.Error(statusMessage);
                        MessageBox.Show(statusMessage, Properties.Resources.error, MessageBoxButtons.OK,
                           MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }
                if (iterate)
                {
                    log.Info(Properties.Resources.volTaskDedupeUpdatedOK);
                }
            } while (!iterate);
            return true;
        }

        /// <summary>
        /// Unattended counterpart of Dedupe: it uses the same license and volume checks, but
        /// reports to the Windows event log instead of message boxes, with a separate event ID for
        /// each outcome.
        /// </summary>
        private bool EnableDedupe()
        {
            LicenseInfo[] licenses = ZAPIUtils.GetLicenseList(filer);
            if (licenses.Length == 0)
            {
                eventLog.WriteEntry(Properties.Resources.volTaskNoLicenseInfo, EventLogEntryType.Error, 101);
                log.Error(Properties.Resources.volTaskNoLicenseInfo);
                return false;
            }

            bool bDedupeLicensed = false;
            // As in Dedupe, only the first a_sis entry counts, and a null IsLicensed means not
            // licensed.
            foreach (LicenseInfo lic in licenses)
            {
                if (lic.Service.Equals("a_sis", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (lic.IsLicensed == null)
                    {
                        break;
                    }
                    if (!lic.IsLicensed.Value)
                        break;
                    bDedupeLicensed = true;
                    break;
                }
            }

            if (!bDedupeLicensed)
            {
                eventLog.WriteEntry(Properties.Resources.volTaskNoDedupeLicense, EventLogEntryType.Error, 102);
                log.Error(Properties.Resources.volTaskNoDedupeLicense);
                return false;
            }
            VolumeInfo[] volumeList = ZAPIUtils.GetVolumeList(filer, taskTarget);
            if (volumeList.Length == 0)
            {
                eventLog.WriteEntry(Properties.Resources.volTaskNoVolumeInfo, EventLogEntryType.Error, 103);
                log.Error(Properties.Resources.volTaskNoVolumeInfo);
                return false;
            }
            VolumeInfo volInfo = volumeList[0];

            Sis sis = volInfo.Sis;

            bool bNeedsEnabled = false;

            // The nested SisInfo state is preferred over Sis.State. A null Sis leaves the flag
            // false, so enabling goes ahead.
            if (sis != null)
            {
                if (sis.SisInfo != null)
                {
                    bNeedsEnabled = sis.SisInfo.State.Equals("enabled", StringComparison.InvariantCultureIgnoreCase);
                }
                else
                {
                    bNeedsEnabled = sis.State.Equals("enabled", StringComparison.InvariantCultureIgnoreCase);
                }
            }

            // The flag is true when the state is already "enabled"; that case is logged and
            // reported as success without further calls.
            if (bNeedsEnabled)
            {
                eventLog.WriteEntry(Properties.Resources.volTaskDedupeAlreadyEnabled, EventLogEntryType.Information, 105);
                log.Warn(Properties.Resources.volTaskDedupeAlreadyEnabled);
                return true;
            }


            bool bSuccess = true;

            string statusMessage = "";
            // Starting runs only after enabling succeeds. Either failure writes statusMessage to
            // the event log and returns false.
            bSuccess = ZAPIUtils.SisEnable(filer, taskTarget, ref statusMessage);
            if (!bSuccess)
            {
                eventLog.WriteEntry(statusMessage, EventLogEntryType.Error, 100);
                log.Error(statusMessage);
                bSuccess = false;
            }
            else
            {
                bSuccess = ZAPIUtils.SisStart(filer, taskTarget, true, ref statusMessage);
                if (!bSuccess)
                {
                    eventLog.WriteEntry(statusMessage, EventLogEntryType.Error, 100);
                    log.Error(statusMessage);
                    bSuccess = false;
                }
            }
            if (bSuccess)
            {
                eventLog.WriteEntry(Properties.Resources.volTaskDedupeUpdatedOK, EventLogEntryType.Information, 104);
                log.Info(Properties.Resources.volTaskDedupeUpdatedOK);
            }
            return bSuccess;
        }

        /// <summary>
        /// Brings the first matching volume online unless its state text already contains "online".
        /// Each outcome goes to both the event log and log4net.
        /// </summary>
        private bool Online()
        {
            VolumeInfo[] volumeList = ZAPIUtils.GetVolumeList(filer, taskTarget);
            if (volumeList.Length == 0)
            {
                eventLog.WriteEntry(Properties.Resources.volTaskNoVolumeInfo, EventLogEntryType.Error, 103);
                log.Error(Properties.Resources.volTaskNoVolumeInfo);
                return false;
            }
            VolumeInfo volInfo = volumeList[0];

            // A volume that is already online is not touched and counts as success.
            if (volInfo.State.Contains("online"))
            {
                eventLog.WriteEntry(Properties.Resources.volTaskAlreadyOnline, EventLogEntryType.Information, 109);
                log.Warn(Properties.Resources.volTaskAlreadyOnline);
                return true;
            }
            else
            {
                string statusMessage = "";
                // On failure the controller's statusMessage is recorded, and the result of this
                // call is what the method returns.
                bool bSuccess = ZAPIUtils.SetVolumeOnline(filer, taskTarget, ref statusMessage);
                if (!bSuccess)
                {
                    eventLog.WriteEntry(statusMessage, EventLogEntryType.Error, 100);
                    log.Error(statusMessage);
                }
                else
                {
                    eventLog.WriteEntry(Properties.Resources.volBroughtOnlineOK, EventLogEntryType.Information, 110);
                    log.Info(Properties.Resources.volBroughtOnlineOK);
                }
                return bSuccess;
            }
        }

    }
}
