/*
 * Returns discovered resources as a list of the base ScObject type, and can be filled directly
 * from a list of disks.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaldaLor.SystemCenter
{
    [DataContract]
    public class ScDiscoverResourceResponse : ScResponse
    {
        protected List<ScObject> m_ResourceList = new List<ScObject>();

        public ScDiscoverResourceResponse()
        {
        }

        /// <summary>
        /// Each disk is added in input order as an ScObject. A null list throws when the foreach
        /// starts.
        /// </summary>
        public ScDiscoverResourceResponse(List<ScDisk> listDisk)
        {
            foreach (ScDisk disk in listDisk)
            {
                ResourceList.Add(disk);
            }
        }

        [DataMember]
        public List<ScObject> ResourceList
        {
            get { return m_ResourceList; }
            set { m_ResourceList = value; }
        }
    }
}
