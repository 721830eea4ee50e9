/**
 * File: StorageSystemsSerializer.cs
 * 
 * Deserialize the input XML file stream into Object
 * that is manipulated to serialize the object back 
 * into an XML file with updated values
 * 
 **/
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi;
using GaldaLor.Utilities;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Each method reads the whole file as text, rebuilds the list in a StorageSystemsCollection,
    /// and writes the complete list back; there are no partial updates.
    /// </summary>
    public class StorageSystemsSerializer
    {
        /// <summary>
        /// This field is static, so every instance and the static Serialize share one path;
        /// constructing an instance sets the file that all later calls use until the next instance
        /// is made.
        /// </summary>
        private static string fileLocation = String.Empty;
        protected internal StorageSystemsSerializer(string filePath)
        {
            fileLocation      = filePath;
        }

        /// <summary>
        /// Writes value as XML of the given type, overwriting the file at fileLocation, and returns
        /// false on any exception.
        /// </summary>
        public static bool Serialize(object value, Type node)
        {

            try
            {
                TextWriter tw = new StreamWriter(fileLocation);
                XmlSerializer serializer = new XmlSerializer(node);
                serializer.Serialize(tw, value);
                // Close is reached only if serialization succeeds; when an exception is thrown
                // first, the writer is not closed here.
                tw.Close();
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }//end method

        /// <summary>
        /// Parses XML text into StorageSystems. It returns null for a parse error or when the root
        /// does not become StorageSystems.
        /// </summary>
        public static object Deserialize(string xmlStream)
        {
            StorageSystems storageSystems = null;
            try
            {
                // The string is turned into UTF-8 bytes so the XML reader can take it as a stream.
                using (MemoryStream mem = new MemoryStream(UTF8Encoding.UTF8.GetBytes(xmlStream)))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(StorageSystems));
                    XmlTextReader reader = new XmlTextReader(mem);
                    // With no resolver, external resources named in the XML, such as DTDs or
                    // entities, are not fetched while parsing.
                    reader.XmlResolver = null;
                    object obj = serializer.Deserialize(reader);
                    storageSystems = obj as StorageSystems;

                }
            }
            catch (System.Exception)
            {
                return null;
            }
            return storageSystems;
        }//end method

        /// <summary>
        /// Returns the whole file as one string, or an empty string if the file is missing or
        /// cannot be read; callers use the empty string to mean "nothing stored".
        /// </summary>
        public string GetStorageSystems()
        {
            string xmlDoc = String.Empty;
            try
            {
                StreamReader reader = new StreamReader(fileLocation);
                xmlDoc = reader.ReadToEnd();
                reader.Close();
            }
            catch (System.Exception)
            {
                xmlDoc = String.Empty;
            }
            return xmlDoc;

        }//end method

        /// <summary>
        /// Appends a system without checking for a duplicate name. The name and user are trimmed;
        /// the password is stored as given.
        /// </summary>
        public bool AddStorageSystem(string system, string user, string password, ServerProtocol protocol)
        {
            bool retVal = false;

            //load the existing list  
            StorageSystems storageSystems = null;
            StorageSystemsCollection systemsCollection = new StorageSystemsCollection();
            StorageSystems.StorageSystem newStorageSystem = new StorageSystems.StorageSystem(
                   system.Trim(),
                   user.Trim(),
                   password,
                   protocol
                   );

            string xmlStorageSystems = this.GetStorageSystems();
            //check if empty or not
            if (xmlStorageSystems != null && xmlStorageSystems != String.Empty)
            {
                try
                {
                    // If the text does not parse, or has no StorageSystem entries, the checks
                    // below skip the write and the method returns false.
                    storageSystems = Deserialize(xmlStorageSystems) as StorageSystems;
                    if (storageSystems != null && storageSystems.storageSystems != null)
                    {
                        //existing systems added to the collection
                        int count = storageSystems.storageSystems.Length;
                        for (int index = 0; index < count; index++)
                        {

                            StorageSystems.StorageSystem aFiler = storageSystems.storageSystems[index];
                            // Existing entries are copied in order, so the new system is appended
                            // after them.
                            systemsCollection.Add(aFiler);
                        }

                        //new system added 
                        systemsCollection.Add(newStorageSystem);
                        //new system serialized with existing systems
                        retVal = Serialize(systemsCollection, systemsCollection.GetType());
                    }
                }
                catch (System.Exception)
                {
                    retVal = false;
                }
            }
            else if (!File.Exists(fileLocation) || new FileInfo(fileLocation).Length == 0)
            {
                //adding new system in empty XML file
                systemsCollection.Add(newStorageSystem);
                // This branch runs only when no text was read and the file is absent or zero
                // bytes; a non-empty file that could not be read leaves retVal false and nothing
                // is written.
                retVal = Serialize(systemsCollection, systemsCollection.GetType());

            }//end if


            return retVal;

        }//end method

        /// <summary>
        /// Replaces the entry with a matching name, or appends a new one, and writes the list back;
        /// it returns whether the write succeeded.
        /// </summary>
        public bool AddOrUpdateStorageSystem(string system, string user, string password, ServerProtocol protocol)
        {
            bool retVal = false;
            bool isUpdated = false;
            //load the existing list  
            StorageSystems storageSystems = null;

            // Both credentials are encrypted before any entry is built, so the stored user name
            // and password are the output of StringCrypt.EncryptStringWithPassword, not the raw
            // input.
            string encryptedUsername = StringCrypt.EncryptStringWithPassword(user); 
            
            string encryptedPassword = StringCrypt.EncryptStringWithPassword(password); 
            
            StorageSystemsCollection systemsCollection = new StorageSystemsCollection();
            StorageSystems.StorageSystem newStorageSystem = new StorageSystems.StorageSystem(
                    system,
                    encryptedUsername,
                    encryptedPassword,
                    protocol
                    );

            string xmlStorageSystems = this.GetStorageSystems();
            //check if empty or not
            if (xmlStorageSystems != null && xmlStorageSystems != String.Empty)
            {
                try
                {
                    storageSystems = Deserialize(xmlStorageSystems) as StorageSystems;
                    if (storageSystems != null)
                    {
                        if (storageSystems.storageSystems != null)
                        {
                            //existing systems added to the collection
                            int count = storageSystems.storageSystems.Length;
                            for (int index = 0; index < count; index++)
                            {

                                StorageSystems.StorageSystem aFiler = storageSystems.storageSystems[index];
                                // The argument is trimmed and the comparison ignores case, so "
                                // FilerA " matches a stored "filera" and that entry is replaced.
                                if (String.Compare(system.Trim(), aFiler.SystemName, true) == 0)
                                {
                                    // A matched entry is passed to Update with its original index
                                    // instead of being added, and the old credentials are dropped.
                                    systemsCollection.Update(index, newStorageSystem);
                                    isUpdated = true;
                                }
                                else
                                {
                                    systemsCollection.Add(aFiler);
                                }
                            }
                            // If no name matched, the new entry is appended at the end; this flag
                            // keeps a match from being stored twice.
                            if (!isUpdated)
                            {
                                systemsCollection.Add(newStorageSystem);
                            }
                            retVal = Serialize(systemsCollection, systemsCollection.GetType());
                        }
                        else if (storageSystems.storageSystems == null)
                        {
                            //new system added 
                            StorageSystems.StorageSystem aFiler = new StorageSystems.StorageSystem(
                              system,
                              encryptedUsername,
                              encryptedPassword,
                              protocol
                              );
                            // A file that parses but has no StorageSystem elements leaves the
                            // array null; the new system then becomes the only entry.
                            systemsCollection.Add(aFiler);
                            //new system serialized with existing systems
                            retVal = Serialize(systemsCollection, systemsCollection.GetType());
                        }
                    }
                }
                catch (System.Exception)
                {
                    retVal = false;
                }
            }
            else if (!File.Exists(fileLocation) || new FileInfo(fileLocation).Length == 0)
            {
                //adding new system in empty XML file
                systemsCollection.Add(newStorageSystem);
                // This branch runs only when the read returned nothing and the file is missing or
                // zero bytes; otherwise an unreadable file is not overwritten.
                retVal = Serialize(systemsCollection, systemsCollection.GetType());

            }//end if


            return retVal;

        }//end method AddOrUpdateStorageSystem

        /// <summary>
        /// Loads the list, drops each entry whose name matches, and writes the rest back; it
        /// returns false for an empty or unreadable file.
        /// </summary>
        public bool RemoveStorageSystem(string system)
        {
            bool retVal = false;

            StorageSystems storageSystems = null;


            string xmlStorageSystems = this.GetStorageSystems();
            //check if empty or not
            if (xmlStorageSystems != null && xmlStorageSystems != String.Empty)
            {
                try
                {
                    storageSystems = Deserialize(xmlStorageSystems) as StorageSystems;
                    if (storageSystems != null)
                    {
                        StorageSystemsCollection systemsCollection = new StorageSystemsCollection(); ;
                        // If the parsed array is null, reading Length throws and the catch below
                        // returns false; a count of zero also writes nothing and returns false.
                        int count = storageSystems.storageSystems.Length;
                        if (count > 0)
                        {
                            //existing systems added to the collection
                            for (int index = 0; index < count; index++)
                            {

                                StorageSystems.StorageSystem aFiler = storageSystems.storageSystems[index];
                                systemsCollection.Add(aFiler);
                            }

                            // All entries are copied first and matches are deleted in a second
                            // pass, using the same objects that were added, so every entry with a
                            // matching name is removed.
                            for (int index = 0; index < count; index++)
                            {
                                StorageSystems.StorageSystem aFiler = storageSystems.storageSystems[index];
                                if (String.Compare(system.Trim(), aFiler.SystemName, true) == 0)
                                {
                                    systemsCollection.Delete(aFiler);
                                }
                            }
                            //existing storagesystems serialized into xml
                            retVal = Serialize(systemsCollection, systemsCollection.GetType());
                        }
                    }
                }
                catch (System.Exception)
                {
                    retVal = false;
                }
            }
            else
            {
                // No stored text means there is nothing to remove, so the method reports false
                // without touching the file.
                return false;
            }

            return retVal;

        }//end method

        /// <summary>
        /// Scans the stored list for a name equal to the argument, ignoring case and the argument's
        /// surrounding spaces.
        /// </summary>
        public bool IsStorageSystemPresent(string system)
        {
            bool retVal = false;

            StorageSystems storageSystems = null;


            string xmlStorageSystems = this.GetStorageSystems();
            //check if empty or not
            if (xmlStorageSystems != null && xmlStorageSystems != String.Empty)
            {
                try
                {
                    storageSystems = Deserialize(xmlStorageSystems) as StorageSystems;
                    if (storageSystems != null)
                    {
                        StorageSystemsCollection systemsCollection = new StorageSystemsCollection(); ;
                        // As in RemoveStorageSystem, a null array makes this Length read throw,
                        // and the catch returns false.
                        int count = storageSystems.storageSystems.Length;
                        if (count > 0)
                        {
                            //if system found return true
                            for (int index = 0; index < count; index++)
                            {

                                StorageSystems.StorageSystem aFiler = storageSystems.storageSystems[index];
                                // The loop does not stop at the first match; one or more matching
                                // entries give the same result, true.
                                if (String.Compare(system.Trim(), aFiler.SystemName, true) == 0)
                                {
                                    retVal = true;
                                }
                            }

                        }
                    }
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            else
            {
                // An empty or unreadable file means no system is present.
                return false;
            }

            return retVal;

        }//end method

    }//end class

}//end namespace
