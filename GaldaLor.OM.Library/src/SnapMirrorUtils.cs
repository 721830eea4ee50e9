using System;
using System.Linq;
using GaldaLor.OM.Library.Properties;

namespace GaldaLor.OM.Library
{
    /// <summary>
    /// A set of centralized utility functions for Snapmirror related actions.
    /// Use this to avoid code duplication and to keep related functions together.
    /// </summary>
    public class SnapMirrorUtils
    {
        public static CustomTypes.SnapMirrorState mapSnapMirrorState(string stateString)
        {
            // State names match exactly and case-sensitively, transfer status names in any case;
            // null or any other text falls back to unknown.
            if ("broken-off".Equals(stateString))
            {
                return CustomTypes.SnapMirrorState.brokenOff;
            }
            else if ("quiesced".Equals(stateString))
            {
                return CustomTypes.SnapMirrorState.quiesced;
            }
            else if ("snapmirrored".Equals(stateString))
            {
                return CustomTypes.SnapMirrorState.snapmirrored;
            }
            else if ("source".Equals(stateString))
            {
                return CustomTypes.SnapMirrorState.source;
            }
            else if ("uninitialized".Equals(stateString))
            {
                return CustomTypes.SnapMirrorState.uninitialized;
            }
            else if ("unknown".Equals(stateString))
            {
                return CustomTypes.SnapMirrorState.unknown;
            }
            else
            {
                return StatusByName(stateString) ?? CustomTypes.SnapMirrorState.unknown;
            }
        }

        // A transfer status text ("idle", "transferring", "resyncing", "paused", ...) names its value, in any case.
        private static CustomTypes.SnapMirrorState? StatusByName(string text)
        {
            string name = Enum.GetNames(typeof(CustomTypes.SnapMirrorState)).FirstOrDefault(
                n => n.Equals((text ?? "").Replace("-", ""), StringComparison.OrdinalIgnoreCase));
            return name == null ? (CustomTypes.SnapMirrorState?)null : (CustomTypes.SnapMirrorState)Enum.Parse(typeof(CustomTypes.SnapMirrorState), name);
        }

        //Format of snapmirror lag time
        public static TimeSpan ParseLagTimeToTimeSpan(string lagTimeString)
        {
            // Splits on single spaces, so doubled spaces or tabs change the token count and fail
            // the length check.
            string[] lt = lagTimeString.Split(' ');

            //The ARGS will break when GaldaLor changes the format. I plan on having the consumer of this function
            //deal with the exception.
            if (lt.Length == 6)
            {
                int days = int.Parse(lt[0]);
                int hours = int.Parse(lt[2]);
                int minutes = int.Parse(lt[4]);
                TimeSpan d = new TimeSpan(days, hours, minutes, 0);
                return d;
            }
            else
            {
                // Any other token count throws; callers must handle the exception.
                throw new Exception(string.Format(Resources.ExceptionMessageParsingLagProblem, lagTimeString));
            }
        }

        /// <summary>
        /// Rounds total hours to the nearest integer, for example 1 day 2 hours 30 minutes is 26.5
        /// and gives 26 by banker's rounding.
        /// </summary>
        public static int ParseLagTimeToHours(string lagTimeString)
        {
            int hours = 0;
            //do days * 24 and convert to int, convert and add hours.
            hours = Convert.ToInt32(ParseLagTimeToTimeSpan(lagTimeString).TotalHours);
            return hours;
        }
    }
}
