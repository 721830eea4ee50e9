/*
 * Holds descriptive data for a service: name, description, assembly and type strings, a Guid id
 * and an untyped Details object, all read and written through plain properties.
 */
using System;

namespace GaldaLor.SystemCenter
{
    public class ScServiceInfo
    {
        #region Constructor
        /// <summary>
        /// Strings start empty and Details null; m_guid is not set here, so Id stays Guid.Empty
        /// until assigned.
        /// </summary>
        public ScServiceInfo()
        {
            m_strName   = string.Empty;
            m_strDescription = string.Empty;
            m_strAssembly  = string.Empty;
            m_strType = string.Empty;
            m_serviceDetails = null;
        }

        #endregion

        #region Properties
        
        protected string m_strName;
        protected string m_strDescription;
        protected string m_strAssembly;
        protected string m_strType;
        protected Guid m_guid;
        protected object m_serviceDetails;

        public string ServiceName
        {
            get
            {
                return m_strName;
            }
            set
            {
                m_strName = value;
            }
        }

        public string ServiceDescription
        {
            get
            {
                return m_strDescription;
            }
            set
            {
                m_strDescription = value;
            }
        }

        /// <summary>
        /// Assembly holds only a string here; nothing in this class loads or checks it.
        /// </summary>
        public string Assembly
        {
            get
            {
                return m_strAssembly;
            }
            set
            {
                m_strAssembly = value;
            }
        }


        public string Type
        {
            get
            {
                return m_strType;
            }
            set
            {
                m_strType = value;
            }
        }

        public Guid Id
        {
            get
            {
                return m_guid;
            }
            set
            {
                m_guid = value;
            }
        }

        /// <summary>
        /// Details is typed object, so a reader must cast it to whatever type the writer stored.
        /// </summary>
        public object Details
        {
            get
            {
                return m_serviceDetails;
            }
            set
            {
                m_serviceDetails = value;
            }
        }

        #endregion
    }
}
