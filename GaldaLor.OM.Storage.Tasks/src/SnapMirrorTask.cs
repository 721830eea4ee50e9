/*
 * Acts on a SnapMirror relationship described by a string array: it finds the controller holding
 * the destination path among the controllers known to the local management group, connects to it,
 * and starts the operation that matches the relationship's state. The constructor connects to the
 * management group on localhost and caches the controller list that getDestFiler searches.
 * ProcessRequestImpl does nothing and returns true; the work is done in ProcessRequest(string[]).
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.EnterpriseManagement.Monitoring;

using GaldaLor.Ontapi.Filer;
using GaldaLor.OM.Library.Generated.DataONTAP;
using GaldaLor.OM.Server.Utility;
using GaldaLor.OM.Storage.Tasks.Properties;

using GaldaLor.OM.Library.ZAPI;

namespace GaldaLor.OM.Storage.Tasks
{
    public class SnapMirrorTask : BaseTaskClass
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      
        /// <summary>
        /// Filled from the management group in the constructor; getDestFiler searches it on every
        /// call.
        /// </summary>
        List<Controller> controllerList;

        /// <summary>
        /// The base gets no controller address and no GUI; this class connects to the management
        /// group itself.
        /// </summary>
        public SnapMirrorTask():base("","",false)
        {
            InitializeSCOMConnection("localhost");
            controllerList = Controller.GetGeneratedObjects(managementGroup);       
        }//end of SnapMirrorTask

        private void populateControllerlist()
        {
            controllerList = Controller.GetGeneratedObjects(managementGroup);   
        }


        protected override bool ProcessRequestImpl(TARGET_ACTION action)
        {
            return true;
        }//end of func ProcessRequestImpl

        private NaFiler getDestFiler(string destFilerPath)
        {
            // A path such as ctrl01:/vol/vol1 splits into two parts and yields ctrl01; any other
            // number of colons leaves the address empty.
            string[] pathItems = destFilerPath.Split(':');

            string destFilerAddress = string.Empty;
            NaFiler destFiler = null;

            if (pathItems.Length == 2)
            {
                destFilerAddress = pathItems[0];
                destFilerAddress = destFilerAddress.Trim();
            }
            
            // The first controller that matches wins, by full name, by IP address, or by the first
            // dot-separated label of its name (ctrl01 matches ctrl01.lab.local); the connection
            // always uses the controller's IP, and null is returned when none match.
            foreach (Controller ctr in controllerList)
            {
                if (ctr.MC_Name.Equals(destFilerAddress) || ctr.MC_IpAddress.Equals(destFilerAddress))
                {
                    destFiler = OM.Library.SCOM.Utils.ConnectToFiler(ctr.MC_IpAddress, managementGroup);
                    return destFiler;
                }

                string[] destFilerAddressShort = ctr.MC_Name.Split('.');
                if (destFilerAddress.Equals(destFilerAddressShort[0]))
                {
                    destFiler = OM.Library.SCOM.Utils.ConnectToFiler(ctr.MC_IpAddress, managementGroup);
                    return destFiler;
                }
            }
            
            return destFiler;
        }



        internal void ProcessRequest(string[] items)
        {
            //0:Filer 1:Dest_Path 2:Relationship_Status 3:Multicenter_Entity_ID 4:Health
            string filer = items[0];
            string filerDestPath = items[1];
            // Maps the status text to the SnapMirrorState value that the switch below tests.
            OM.Library.CustomTypes.SnapMirrorState relationshipState = OM.Library.SnapMirrorUtils.mapSnapMirrorState(items[2]);
            // Reading items[4] requires at least five entries; index 3 is not read.
            string health = items[4].Trim();
           

            // Connect to the filer that contains the dest_path.
            NaFiler destFiler = getDestFiler(filerDestPath);
            if (destFiler == null)
            {
                logger.Error(String.Format(Resources.ErrorMessageCanNotConnectToDestpathFiler, filerDestPath));
                return;
            }
           
	        try
		    {
                // Only Warning or Critical health, matched exactly and case-sensitively after
                // trimming, triggers an operation; any other value does nothing.
                if ("Warning".Equals(health) || "Critical".Equals(health))
                {
                    // Each state calls its operation on the destination controller; Resume passes
                    // only the destination path, while the others also pass the source filer.
                    // Idle, Paused and any unlisted state do nothing.
                    switch (relationshipState)
                    {
                        case OM.Library.CustomTypes.SnapMirrorState.Initializing:
                            logger.Debug(String.Format(Resources.DebugMessageSnapMirrorInit, filer, filerDestPath));
                            OM.Library.ZAPI.ZAPIUtils.InitSnapmirror(destFiler, filer, filerDestPath);
                            break;
                        case OM.Library.CustomTypes.SnapMirrorState.Resyncing:
                            logger.Debug(String.Format(Resources.DebugMessageSnapMirrorResync, filer, filerDestPath));
                            OM.Library.ZAPI.ZAPIUtils.ResyncSnapmirror(destFiler, filer, filerDestPath);
                            break;
                        case OM.Library.CustomTypes.SnapMirrorState.Resumed:
                            logger.Debug(String.Format(Resources.DebugMessageSnapMirrorResume, filer, filerDestPath));
                            OM.Library.ZAPI.ZAPIUtils.ResumeSnapmirror(destFiler, filerDestPath);
                            break;
                        case OM.Library.CustomTypes.SnapMirrorState.Updating:
                            logger.Debug(String.Format(Resources.DebugMessageSnapMirrorUpdate, filer, filerDestPath));
                            OM.Library.ZAPI.ZAPIUtils.UpdateSnapmirror(destFiler, filer, filerDestPath);
                            break;
                        case OM.Library.CustomTypes.SnapMirrorState.Idle:
                        case OM.Library.CustomTypes.SnapMirrorState.Paused:
                            break;
                    }
                }
		    }
            catch (Exception e)
            {
                // Failures from the operation are logged and not rethrown, so the caller gets no
                // signal.
                logger.Error(e.Message, e);
            }  
        }//end of ProcessRequest
    }//end of SnapMirrorTask
}//end of namespace GaldaLor.OM.Storage.Tasks
