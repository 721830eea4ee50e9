/*
 * Models a list of dashboard hyperlinks for XmlSerializer. DashBoardHyperLinkInfo writes its list
 * as repeated hyperlink elements, and each DashBoardHyperLink writes its name and link as child
 * elements. The backing fields carry XmlIgnore, so only the public properties take part in the
 * XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GaldaLor.SystemCenter
{
    [Serializable]
    public class DashBoardHyperLinkInfo
    {

        /// <summary>
        /// The list starts empty rather than null, so callers can add items without a check;
        /// assigning null through the setter drops that guarantee.
        /// </summary>
        [XmlElement("hyperlink")]
        public List<DashBoardHyperLink> DashBoardHyperLinks
        {
            get
            {
                return m_DashBoardHyperLinks;
            }
            set
            {
                m_DashBoardHyperLinks = value;
            }
        }

        [XmlIgnore]
        protected List<DashBoardHyperLink> m_DashBoardHyperLinks = new List<DashBoardHyperLink>();
    }

    [Serializable]
    public class DashBoardHyperLink
    {

        #region Constructor
        public DashBoardHyperLink()
        {

        }

        [XmlElement("name")]
        public string Name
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

        [XmlElement("link")]
        public string HyperLink
        {
            get
            {
                return m_strHyperLink;
            }
            set
            {
                m_strHyperLink = value;
            }
        }

        #endregion

        #region Methods


        #endregion

        #region Properties
        /// <summary>
        /// Both strings start empty rather than null, so an unset link still serializes as empty
        /// name and link elements instead of omitting them.
        /// </summary>
        [XmlIgnore]
        protected string m_strName = string.Empty;
        [XmlIgnore]
        protected string m_strHyperLink = string.Empty;
        #endregion


    }

}
