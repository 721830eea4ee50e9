/*
 * Pairs an ScException with an ScStatus that starts at eIdle, and maps statuses to short display
 * words.
 */
using System;
namespace GaldaLor.SystemCenter
{
    public class ScStatusInfo
    {
        #region Constructor

        #endregion

        #region properties
        /// <summary>
        /// m_Exception has no initializer, so Exception is null until set.
        /// </summary>
        protected ScException m_Exception;
        public ScException Exception
        {
            get
            {
                return m_Exception;
            }
            set
            {
                m_Exception = value;
            }
        }

        protected ScStatus m_Status = ScStatus.eIdle;

        public ScStatus Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                m_Status = value;
            }
        }

        /// <summary>
        /// eSuccess gives Success, and eError, eExecutionOnWithErr, eExecutionDoneWithErr and
        /// eExecutionError give Failed. eExecutionOn gives Running, and every other status,
        /// including eIdle, gives an empty string.
        /// </summary>
        public static string GetStatusStr(ScStatus status)
        {
            string m_strStatus = string.Empty;
            if (status == ScStatus.eSuccess)
            {
                m_strStatus = "Success";
            }
            else if ((status == ScStatus.eError) ||
                (status == ScStatus.eExecutionOnWithErr) ||
                (status == ScStatus.eExecutionDoneWithErr) ||
                (status == ScStatus.eExecutionError))
            {
                m_strStatus = "Failed";
            }
            else if (status == ScStatus.eExecutionOn)
            {
                m_strStatus = "Running";
            }

            return m_strStatus;
        }

        #endregion

    }
}
