/*
 * Event notification that extends ScMessage with a message text and an ScStatus, both serialized
 * through their properties. Host and id go to the base constructor. Status defaults to eUnknown
 * and the message to an empty string unless they are given.
 */
using System;
using System.Runtime.Serialization;

namespace GaldaLor.SystemCenter
{
    [DataContract]
	public class ScEventMessage : ScMessage
	{
        protected String m_strMessage = String.Empty;
        protected ScStatus m_Status = ScStatus.eUnknown;

        /// <summary>
        /// Leaves host and id as ScMessage's parameterless constructor sets them.
        /// </summary>
        public ScEventMessage()
        {
        }

        public ScEventMessage(String strHost, String strId, String strMessage)
            : base(strHost, strId)
        {
            m_strMessage = strMessage;
        }

        public ScEventMessage(String strHost, String strId, String strMessage, ScStatus status)
            : base(strHost, strId)
        {
            m_strMessage = strMessage;
            m_Status = status;
        }

        [DataMember]
        public String Message
        {
            get { return this.m_strMessage; }
            set { this.m_strMessage = value; }
        }

        [DataMember]
        public ScStatus Status
        {
            get { return this.m_Status; }
            set { this.m_Status = value; }
        }
    }
}
