/*
 * Holds sixteen internal static tables mapping string to int, each named with an Overridables
 * suffix. The class itself is internal because it has no access modifier.
 */
using System.Collections.Generic;
using Microsoft.EnterpriseManagement.Monitoring;
using GaldaLor.OM.Library.SCOM;

namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    class TargetAttributes
    {
        /// <summary>
        /// None of these fields has an initializer and the class has no static constructor, so
        /// every table is null until some code assigns it, and calling a member on an unassigned
        /// table throws NullReferenceException.
        /// </summary>
        internal static Dictionary<string, int> AggrPerfOverridables;
        internal static Dictionary<string, int> FailedFansOverridables;
        internal static Dictionary<string, int> FailedPsusOverridables;
        internal static Dictionary<string, int> IsNodeRebootingOverridables;
        internal static Dictionary<string, int> LunPerfOverridables;
        internal static Dictionary<string, int> ServiceStateOverridables;
        internal static Dictionary<string, int> SnapmirrorAvgTransferRateOverridables;
        internal static Dictionary<string, int> SnapmirrorLagTimeOverridables;
        internal static Dictionary<string, int> SnapmirrorLastTransferTimeOverridables;
        internal static Dictionary<string, int> SnapmirrorMisconfiguredOverridables;
        internal static Dictionary<string, int> SnapmirrorStalledOverridables;
        internal static Dictionary<string, int> SnapmirrorStateOverridables;
        internal static Dictionary<string, int> SnapmirrorStatusOverridables;
        internal static Dictionary<string, int> SnapmirrorTransferProgressOverridables;
        internal static Dictionary<string, int> VolPerfOverridables;
        internal static Dictionary<string, int> MiscOverridables;

    }
}
