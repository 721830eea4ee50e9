/*
 * Sums the positive lag times parsed from strings for one controller and counts them, so the
 * average in hours can be read after any number of addLagTime calls.
 */
using System;
using GaldaLor.OM.Library.Generated.DataONTAP;
using GaldaLor.OM.Library;

namespace GaldaLor.OM.Server.SnapMirror
{
    class SMLagLookup
    {
        private int count;
        private TimeSpan totalLagTime;
        private Controller controllerGenObject;

        internal Controller ControllerGenObject
        {
            get { return controllerGenObject; }
        }

        internal SMLagLookup(Controller controller)
        {
            controllerGenObject = controller;
            count = 0;
            
        }


        internal void addLagTime(string lagTime)
        {
            TimeSpan duration = SnapMirrorUtils.ParseLagTimeToTimeSpan(lagTime);

            // Durations of zero or less are skipped, so they change neither the sum nor the count.
            if(duration.TotalMinutes > 0)
            {
                totalLagTime = totalLagTime.Add(duration);
                count++;
            }

        }


        /// <summary>
        /// Lags of 2h and 4h give 6 / 2 = 3. With nothing counted, it returns 0 instead of dividing
        /// by zero.
        /// </summary>
        internal double getAverageLagTimeInHours()
        {
            if(count != 0)
                return totalLagTime.TotalHours/count;
            else
                return 0;
        }
       
    }
}
