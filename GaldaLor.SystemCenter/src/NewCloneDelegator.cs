/*
 * Runs a clone-creation request on a BackgroundWorker thread. Start reports OperationStarted and
 * queues Run. Run calls ScCloningService.CreateClone directly, stores the response both on the
 * operation and in this delegator, and reports OperationDone, or OperationFailed on an exception.
 * While Run is active, LogManager notifications are forwarded to the receiver as progress
 * messages.
 */
using System;
using System.Threading;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ComponentModel;
using GaldaLor.SystemCenter;
using SCHelper;


namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Summary description for NewCloneDelegator.
    /// </summary>
    public class NewCloneDelegator : ThreadDelegator
    {
        /// <summary>
        /// Set only when CreateClone returns. It stays null if Run has not finished or has failed.
        /// </summary>
        ScCreateCloneResponse response = null;

        public NewCloneDelegator(ISCOperation op, NewCloneOperation operation)
            : base(op, operation)
        {
        }

        public ScCreateCloneResponse CreateCloneResponse
        {
            get { return response; }
        }

        /// <summary>
        /// Returns true even if creating or starting the worker throws; that failure is only
        /// logged.
        /// </summary>
        public override bool Start()
        {
            base.Start();
            bool bRet = true;
            try
            {
                scoperation.OperationStatus = ScOperationStatus.OperationStarted;
                operation.SetOperationStatus(scoperation);

                worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
                worker.RunWorkerAsync();
            }
            catch (Exception exp)
            {
                LogUtility.WriteLog("NewCloneDelegator::Start failed reason = " + exp.Message);
            }

            return (bRet);
        }

        /// <summary>
        /// Left empty because Run reports the final status itself.
        /// </summary>
        public override void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        public override void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Run();
        }

        /// <summary>
        /// The handler is subscribed for the duration of Run and removed in finally, so later log
        /// events are not attributed to this clone operation.
        /// </summary>
        public override void Run()
        {
            try
            {
                LogManager.eventNotify +=
                    new LogManager.NotificationEvent(LogManager_eventNotify);

                ScProvisioningServiceManager scProvisioningManager = new ScProvisioningServiceManager();

                NewCloneOperation newCloneOperation = scoperation as NewCloneOperation;

                // For clone creation we need to make the cloning call directly.
                ScCloningService scCloningManager = new ScCloningService();

                // Invoke the CreateClone on the ScCloningManager
                response = scCloningManager.CreateClone(newCloneOperation.CreateCloneRequest);

                newCloneOperation.OperationStatus = ScOperationStatus.OperationDone;
                // The response is stored before the status is reported, so a receiver reacting to
                // OperationDone can read it.
                newCloneOperation.CreateCloneResponse = response;
                operation.SetOperationStatus(newCloneOperation);
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                // An aborted thread is marked failed without an OperationResult.
                LogUtility.WriteLog(string.Format("ThreadAbortException caught in NewCloneDelegator.Run {0} ", ex.Message));
                scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                operation.SetOperationStatus(scoperation);
            }
            catch (Exception e)
            {
                // The exception is kept as the operation's result so the caller can surface it.
                scoperation.OperationResult = new ScException(e);
                LogUtility.WriteLog(string.Format("Exception caught in NewCloneDelegator.Run {0}", e.Message));
                scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                operation.SetOperationStatus(scoperation);
            }
            finally
            {
                LogManager.eventNotify -=
                    new LogManager.NotificationEvent(LogManager_eventNotify);
            }
        }

        /// <summary>
        /// strId is not passed on; the message is attributed to its host and to this delegator's
        /// operation.
        /// </summary>
        private void LogManager_eventNotify(string strHost, string strId, string strMessage, ScStatus status)
        {
            // Report work to the NewClone operation queue
            operation.CallbackMessage(scoperation, strHost, strMessage, status);
        }
    }
}
