/*
 * Names an application instance by a name string and a type string, serializes them through its
 * protected fields, and renders them as Name[Type].
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace GaldaLor.SystemCenter
{
    [DataContract]
    public class ScAppInstance : IScAppInstance
    {
        /// <summary>
        /// The fields carry DataMember, not the virtual properties, so a subclass that overrides
        /// Name or Type does not change what is serialized.
        /// </summary>
        [DataMember]
        protected String m_strName;
        [DataMember]
        protected String m_strType;

        public ScAppInstance()
        {
            this.m_strName = String.Empty;
            this.m_strType = String.Empty;
        }

        public ScAppInstance(String strName, String strType)
        {
            this.m_strName = strName;
            this.m_strType = strType;
        }

        public virtual String Name
        {
            get { return this.m_strName; }
            set { this.m_strName = value; }
        }

        public virtual String Type
        {
            get { return this.m_strType; }
            set { this.m_strType = value; }
        }

        /// <summary>
        /// For example, name SQL01 and type sql give "SQL01[sql]"; the default constructor gives
        /// "[]".
        /// </summary>
        public String GetDescription()
        {
            String strDescription = String.Format("{0}[{1}]", this.m_strName, this.m_strType);
            return strDescription;
        }
    }
}
