/*
 * Holds an operation's type, description and id as three settable strings, with no logic beyond
 * storing them.
 */
using System;

namespace GaldaLor.SystemCenter
{
    public class ScOperationType
    {
        #region Constructor
        public ScOperationType()
        {

        }
        #endregion

        #region Methods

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
        public string Description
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
        public string Id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }

        }


        #endregion

        #region Properties

        /// <summary>
        /// m_id has no initializer, so Id is null until set, while Type and Description start
        /// empty.
        /// </summary>
        protected string m_id;
        protected string m_strType = string.Empty;
        protected string m_strDescription = string.Empty;

        #endregion

    }

}
