/*
 * Turns COM requests into storage operations, either from a numeric target type and action or from
 * a pro tip's numeric code and description text. Execute converts the two integers to enum members
 * with GetEnum, then builds one task object for the aggregate, volume, LUN or filer and hands it
 * the action. ImplementProTip maps each known code to a fixed target type and action. It then
 * reads the "Storage:" line of the description, splits it into address and name pairs, and calls
 * Execute once per pair. Code 619 takes a separate path that parses tab-separated replication
 * lines and passes each one to a SnapMirrorTask.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using GaldaLor.OM.Server.Utility;
using GaldaLor.OM.Storage.Tasks.Properties;

[assembly: CLSCompliant(true)]

namespace GaldaLor.OM.Storage.Tasks
{
    /// <summary>
    /// Execute receives these values as plain integers; UNK is defined as -1, so GetEnum accepts -1
    /// rather than rejecting it.
    /// </summary>
    public enum TARGET_ACTION
    {
        UNK = -1,
        DISCOVER = 1,
        AUTOSIZE = 2,
        DEDUPE = 3,
        RIGHTSIZE = 4,
        ONLINE = 5,
        SNAPSHOT_AUTODELETE = 6,
        DISABLE_SPACE_GUARANTEE = 7
    };

    /// <summary>
    /// Execute acts only on AGGR, VOL, LUN and FILER; UNK converts without error but falls to the
    /// default case, so the call returns false.
    /// </summary>
    public enum TARGET_TYPE
    {
        UNK = -1,
        AGGR = 1,
        VOL = 2,
        LUN = 3,
        FILER = 4
    };

    /// <summary>
    /// COM clients identify the interface by this Guid, so changing it gives the interface a new
    /// COM identity.
    /// </summary>
    [Guid("17589CE1-9679-4a46-A890-67AF01AB7B9E")]
    [ComVisible(true)]
    public interface IGaldaLorSCOMTask
    {
        /// <summary>
        /// Returns false without doing any work when either integer is not a defined member of its
        /// enum.
        /// </summary>
        bool Execute(string filerAddress, int targetType, string targetName, int targetAction, bool guiContextAvailable);
        bool ImplementProTip(string proTipId, string proEventCode, string proTipDescription);
    }

    /// <summary>
    /// This Guid is the class's COM identity, separate from the interface's.
    /// </summary>
    [Guid("22560112-9D75-466e-B878-9C2DF5A0B89B")]
    [ComVisible(true)]
    public class SCOMTaskClass : IGaldaLorSCOMTask
    {
        /// <summary>
        /// The logger is named after the type that declares this field, found through reflection.
        /// </summary>
        private static readonly log4net.ILog log =
            log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Logging is set up from a resource value on every construction, not once per process.
        /// </summary>
        public SCOMTaskClass()
        {
            LoggerUtilsClass.InitializeLog4Net(Resources.logContext);
        }
        public bool Execute(string filerAddress, int targetType, string targetName, int targetAction, bool guiContextAvailable)
        {
            TARGET_TYPE targetTypeVal = TARGET_TYPE.UNK;
            TARGET_ACTION targetActionVal = TARGET_ACTION.UNK;
            // An undefined targetType or targetAction makes GetEnum throw ArgumentException, which
            // is caught here, so no task object is created.
            try
            {
                targetTypeVal = GetEnum<TARGET_TYPE>(targetType);
                targetActionVal = GetEnum<TARGET_ACTION>(targetAction);
            }
            catch (Exception)
            {
                return false;
            }

            // Stays false when the type is UNK, because the default branch leaves it unchanged.
            bool success = false;
            switch (targetTypeVal)
            {
                // Example: targetType 2 and targetAction 3 take the VOL branch, which builds a
                // VolumeTaskClass and passes it DEDUPE.
                case TARGET_TYPE.AGGR:
                    AggregateTaskClass aggregateTaskObj = new AggregateTaskClass(filerAddress, targetName, guiContextAvailable);
                    success = aggregateTaskObj.ProcessRequest(targetActionVal);
                    break;
                case TARGET_TYPE.VOL:
                    VolumeTaskClass volumeTaskObj = new VolumeTaskClass(filerAddress, targetName, guiContextAvailable);
                    success = volumeTaskObj.ProcessRequest(targetActionVal);
                    break;
                case TARGET_TYPE.LUN:
                    LUNTaskClass lunTaskObj = new LUNTaskClass(filerAddress, targetName, guiContextAvailable);
                    success = lunTaskObj.ProcessRequest(targetActionVal);
                    break;
                // The filer task is built without targetName, so any name passed with FILER is
                // ignored.
                case TARGET_TYPE.FILER:
                    FilerTaskClass filerTaskObj = new FilerTaskClass(filerAddress, guiContextAvailable);
                    success = filerTaskObj.ProcessRequest(targetActionVal);
                    break;
                default:
                    break;
            }
            return success;
        }


        /// <summary>
        /// The check is exact, so GetEnum&lt;TARGET_TYPE&gt;(3) returns LUN, while
        /// GetEnum&lt;TARGET_TYPE&gt;(5) throws. A T that is not an enum type also throws, from
        /// Enum.IsDefined.
        /// </summary>
        public static T GetEnum<T>(int number)
        {
            if (Enum.IsDefined(typeof (T), number))
            {
                return (T) Enum.ToObject(typeof (T), number);
            }
            throw new ArgumentException(typeof (T) + "does not contain a value member = " + number);
        }

        /// <summary>
        /// Enum.IsDefined with a string matches member names only and is case-sensitive, so "VOL"
        /// converts while "vol" and "2" throw.
        /// </summary>
        public static T GetEnum<T>(string name)
        {
            if (Enum.IsDefined(typeof(T), name))
            {
                return (T) Enum.Parse(typeof (T), name);
            }
            throw new ArgumentException(typeof (T) + "does not contain a value member = " + name);
        }

        public bool ImplementProTip(string proTipId, string proTipCode, string proTipDescription)
        {
            int retCode = 0;
            // A code that is not an integer ends the call with false before the description is
            // read.
            if (!Int32.TryParse(proTipCode, out retCode)) return false;

            const bool inDebug = true;
            string tipName = "";

            TARGET_ACTION targetAction = TARGET_ACTION.UNK;
            TARGET_TYPE targetEntity = TARGET_TYPE.UNK;
            string[] storageInfoArr;
            string filerAddr;
            string storageName;

            // Each listed code fixes one action and one target type. 339 and 349 both mean ONLINE
            // but act on a volume and a LUN respectively.
            switch (retCode)
            {
                case 319:
                    tipName = Resources.volDedupeProTipName;
                // ReSharper disable UnusedVariable
                    string logCallString = Resources.volDedupeLogCallText;
                // ReSharper restore UnusedVariable
                    targetAction = TARGET_ACTION.DEDUPE;
                    targetEntity = TARGET_TYPE.VOL;
                    break;

                case 339:
                    tipName = Resources.volOfflineProTipName;
                // ReSharper disable RedundantAssignment
                    logCallString = Resources.volOfflineLogCallText;
                    // ReSharper restore RedundantAssignment
                    targetAction = TARGET_ACTION.ONLINE;
                    targetEntity = TARGET_TYPE.VOL;
                    break;

                case 359:
                    tipName = Resources.volGrowSizeProTipName;
                // ReSharper disable RedundantAssignment
                    logCallString = Resources.volGrowSizeLogCallText;
                    // ReSharper restore RedundantAssignment
                    targetAction = TARGET_ACTION.RIGHTSIZE;
                    targetEntity = TARGET_TYPE.VOL;
                    break;

                case 389:
                    tipName = Resources.volAutosizeProTipName;
                // ReSharper disable RedundantAssignment
                    logCallString = Resources.volAutosizeLogCallText;
                    // ReSharper restore RedundantAssignment
                    targetAction = TARGET_ACTION.AUTOSIZE;
                    targetEntity = TARGET_TYPE.VOL;
                    break;

                case 649:
                    tipName = Resources.volSnapshotAutoDeleteProTipName;
                    logCallString = Resources.volSnapshotAutoDeleteCallText;
                    targetAction = TARGET_ACTION.SNAPSHOT_AUTODELETE;
                    targetEntity = TARGET_TYPE.VOL;
                    break;

                case 639:
                    tipName = Resources.lunDisableSpaceReservationProTipName;
                    logCallString = Resources.lunDisableSpaceReservationCallText;
                    targetAction = TARGET_ACTION.DISABLE_SPACE_GUARANTEE;
                    targetEntity = TARGET_TYPE.LUN;
                    break;

                case 349:
                    tipName = Resources.lunOfflineProTipName;
                // ReSharper disable RedundantAssignment
                    logCallString = Resources.lunOfflineLogCallText;
                    // ReSharper restore RedundantAssignment
                    targetAction = TARGET_ACTION.ONLINE;
                    targetEntity = TARGET_TYPE.LUN;
                    break;
                // Returns before any storage-line parsing, because this tip's targets come from
                // the relationship lines instead.
                case 619:
                    //This is the SnapMirror Relationship tip, so only the description is used
                    return implementSnapMirrorReplicationTip(proTipDescription);
                // Any unlisted code returns false.
                default:
                    return false;
            }


            // Yields null when the description has no usable "Storage:" line.
            storageInfoArr = ParseStorageListFromProTipDescription(proTipDescription, inDebug, tipName);
            if ((storageInfoArr == null) || (storageInfoArr.Length == 0))
            {
                log.Error(string.Format(Resources.failedParseStorage, proTipDescription));
                return false;
            }
            // A failed Execute only sets this flag, so every later entry is still attempted. The
            // result is true only if all entries succeed.
            bool errorOccurred = false;
            foreach (string storageInfo in storageInfoArr)
            {
                ParseStorageInfoString(inDebug, storageInfo, out filerAddr, out storageName);

                // A malformed entry ends the call at once with false, but entries before it have
                // already been executed.
                if (filerAddr == null || storageName == null)
                {
                    return false;
                }

                // Pro tip actions always run with guiContextAvailable set to false.
                bool actionSucceeded = Execute(filerAddr, (int)targetEntity, storageName, (int)targetAction, false);
                
                if (!actionSucceeded) errorOccurred = true;
            }
            return !errorOccurred;

        }


        /// <summary>
        /// With Singleline, "." also matches newlines. The group therefore captures the whole
        /// multi-line block between a "Severity:" marker and a later "VM name:" marker, with "Lag
        /// time:" required before both.
        /// </summary>
        public bool implementSnapMirrorReplicationTip(string description)
        {
            //This reg-ex pulls out the SnapMirror lines and returns it as "relationshipinfo" variable
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^.+Lag time:.+Severity:(?<relationshipinfo>.+)VM name:.+$", System.Text.RegularExpressions.RegexOptions.Singleline);
            string rel_info = String.Empty;
            System.Text.RegularExpressions.Match match = reg.Match(description);
            if (match.Success)
            {
                rel_info = match.Groups["relationshipinfo"].Value;
            }
            else
            {
                log.Error(string.Format(Resources.ErrorMessageParsingDestinationPath, description));
                return false;
            }

            // Trimming drops the whitespace around the block, so the first and last lines do not
            // split into extra fields.
            rel_info = rel_info.Trim();
            //Split the input string into relationship lines
            string[] relArray = System.Text.RegularExpressions.Regex.Split(rel_info, "\n");
            SnapMirrorTask snapMirrorTaskObj = new SnapMirrorTask();
            foreach (string unprocessedRelationship in relArray)
            {
                string[] relationshipInfo = unprocessedRelationship.Split('\t');
                // Only lines with exactly five tab-separated fields are processed. Other lines are
                // logged with their field count and skipped.
                if(relationshipInfo.Length == 5)
                {
                    snapMirrorTaskObj.ProcessRequest(relationshipInfo);
                }
                else
                {
                    log.Debug(string.Format(Resources.DebugMessageParsingReplicationRelationship, relationshipInfo.Length));
                }
            }
            // Returns true once the block is found, however many lines were skipped.
            return true;
        }

        /// <summary>
        /// Expects exactly three comma-separated fields: address, a middle field that is ignored,
        /// and the name. Example: "filerA, Vol One, vol1" gives "filerA" and "vol1". Any other
        /// field count gives null for both outputs.
        /// </summary>
        private void ParseStorageInfoString(bool inDebug, string storageInfo, out string filerAddress,
            out string storageContainerName)
        {
            string[] filerArray = storageInfo.Split(',');
            if (filerArray.Length != 3)
            {
                filerAddress = null;
                storageContainerName = null;
                return;
            }

            filerAddress = filerArray[0].Trim();
            // For the proTip target we can not use target display names as they are not guid based, also its locale dependent
            storageContainerName = filerArray[2].Trim();
        }

        /// <summary>
        /// Scans the description line by line, splitting on CR and LF and dropping empty lines.
        /// </summary>
        private string[] ParseStorageListFromProTipDescription(string proTipDescription, bool inDebug, string tipName)
        {
            string storageListString = "";

            char[] splitChars = {'\r', '\n'};

            string[] descriptionArray = proTipDescription.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);

            foreach (string str in descriptionArray)
            {
                // Display string format - {component}: {property value}
                //   - multi-valued properties are separated by a semi-colon
                System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(str, @"^Storage: (.+)");
                // Only the first line that begins with "Storage: " counts. The match is
                // case-sensitive, needs exactly one space after the colon, and needs at least one
                // character after it.
                if (m.Success)
                {
                    storageListString = m.Groups[1].Value;
                    break;
                }
            }
            // Entries are separated by semicolons and left untrimmed here. Example: "a,b,c;d,e,f"
            // gives two entries, and ParseStorageInfoString trims each field later.
            return (string.IsNullOrEmpty(storageListString)) ? null : storageListString.Split(';');
        }
    }
}
