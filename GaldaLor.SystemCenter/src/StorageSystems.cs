/*
 * Holds the XML shape of the stored filer list: a root object whose array of StorageSystem entries
 * becomes repeated "StorageSystem" elements. Each entry carries a system name, user name, password
 * and transport protocol. XmlSerializer writes these through the public properties. The serializer
 * and manager classes read and write this type against a file on disk.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi;
using GaldaLor.Utilities;
namespace GaldaLor.SystemCenter
{
    public class StorageSystems
    {
        /// <summary>
        /// Each array item is written as its own "StorageSystem" element directly under the root,
        /// with no wrapping array element. The array is the only list of systems this object
        /// carries.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("StorageSystem")]
        public StorageSystem[] storageSystems;


        /* ------------------------------------------------------------------------
         *                          CLASS:: StorageSystem
         * ------------------------------------------------------------------------
         */
        [System.SerializableAttribute()]
        public class StorageSystem : IStorageSystem
        {
            /// <summary>
            /// Backing fields for the serialized properties; the constructors set them to empty
            /// strings or to the given values.
            /// </summary>
            private string systemName;
            private string userName;
            private string password;
            [XmlElement("SystemName")]
            public string SystemName
            {
                get { return systemName; }
                set { systemName = value; }
            }

            [XmlElement("UserName")]
            public string UserName
            {
                get { return userName; }
                set { userName = value; }
            }

            [XmlElement("Password")]
            public string Password
            {
                get { return password; }
                set { password = value; }
            }

            /// <summary>
            /// Serialized as the "Protocol" element; the constructors that take no protocol
            /// argument set it to HTTP.
            /// </summary>
            ServerProtocol transportProtocol;
            [XmlElement("Protocol")]
            public  ServerProtocol TransportProtocol
            {
                get { return transportProtocol; }
                set { transportProtocol = value; }
            }

            /// <summary>
            /// XmlSerializer needs this parameterless constructor; it gives empty strings and HTTP,
            /// so elements missing from the file keep these values.
            /// </summary>
            public StorageSystem()
            {
                this.userName = string.Empty;
                this.password = string.Empty;
                this.systemName = string.Empty;
                this.transportProtocol = ServerProtocol.HTTP;

            }

            /// <summary>
            /// Sets only the name; credentials stay empty and the protocol is HTTP.
            /// </summary>
            public StorageSystem(string SystemName)
            {
                this.userName = string.Empty;
                this.password = string.Empty;
                this.systemName = SystemName;
                this.transportProtocol = ServerProtocol.HTTP;

            }

            /// <summary>
            /// Stores the values exactly as passed. AddOrUpdateStorageSystem passes the output of
            /// StringCrypt.EncryptStringWithPassword here, while AddStorageSystem passes the
            /// password as given.
            /// </summary>
            public StorageSystem(string SystemName, string UserName, string Password, ServerProtocol TransportProtocol)
            {
                this.systemName = SystemName;
                this.userName = UserName;
                this.password = Password;
                this.transportProtocol = TransportProtocol;
            }


        } //end Child class

    }//end parent class

}//end namespace
