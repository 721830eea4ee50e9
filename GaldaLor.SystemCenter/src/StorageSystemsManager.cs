/*
 * Gives callers a small API for the stored filer list. Each call finds the file path, which also
 * creates the folder when needed, then hands the work to a new StorageSystemsSerializer bound to
 * that path. No state is kept between calls; every operation reads the file again.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using GaldaLor.Ontapi;

namespace GaldaLor.SystemCenter
{
    public class StorageSystemsManager
    {
       

        /// <summary>
        /// Builds the path of "StorageSystems.xml" inside a fixed subfolder of the common
        /// application data folder. The folder is created here if it is missing, so every operation
        /// below runs with the directory in place.
        /// </summary>
        protected internal static string GetFilePath()
        {
            string fileName = "StorageSystems.xml";
            String commonAppFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            String filePath = commonAppFolderPath +
                                     Path.DirectorySeparatorChar + "ApplianceWatch PRO";
            if (!Directory.Exists(filePath))         
                Directory.CreateDirectory(filePath);             

            String fileLocation = Path.Combine(filePath, fileName);
            
            return fileLocation;


        }//end method

        /// <summary>
        /// Adds a system, or replaces the stored entry with the same name ignoring case; the
        /// credentials are passed through StringCrypt.EncryptStringWithPassword before they are
        /// written.
        /// </summary>
        public bool AddStorageSystem(string system, string user, string password, ServerProtocol protocol)
        {
            String fileLocation = StorageSystemsManager.GetFilePath();
            StorageSystemsSerializer serializer = new StorageSystemsSerializer(fileLocation);
            return serializer.AddOrUpdateStorageSystem(system, user, password, protocol);

        }//end method

        /// <summary>
        /// Returns the whole stored list. The system argument plays no part in the result.
        /// </summary>
        public StorageSystems GetStorageSystems(string system)
        {
            string fileXMLStream = String.Empty;
            StorageSystems storageSystems = null; ;
            String fileLocation = StorageSystemsManager.GetFilePath();

            StorageSystemsSerializer serializer = new StorageSystemsSerializer(fileLocation);
            fileXMLStream = serializer.GetStorageSystems();
            // An unreadable or missing file gives an empty string, so the method returns null; XML
            // that fails to parse also ends as null.
            if (fileXMLStream != String.Empty)
            {
                storageSystems = StorageSystemsSerializer.Deserialize(fileXMLStream) as StorageSystems;
            }

            return storageSystems;

        }//end method

        /// <summary>
        /// Deletes every entry whose name matches, ignoring case and surrounding spaces, and
        /// rewrites the file; it returns false when the file is empty or unreadable.
        /// </summary>
        public bool RemoveStorageSystem(string system)
        {
            String fileLocation = StorageSystemsManager.GetFilePath();

            StorageSystemsSerializer serializer = new StorageSystemsSerializer(fileLocation);
            return serializer.RemoveStorageSystem(system);

        }//end method

        /// <summary>
        /// True when some stored entry's name equals the argument, ignoring case and the argument's
        /// surrounding spaces.
        /// </summary>
        public bool IsStorageSystemPresent(string system)
        {
            String fileLocation = StorageSystemsManager.GetFilePath();

            StorageSystemsSerializer serializer = new StorageSystemsSerializer(fileLocation);
            return serializer.IsStorageSystemPresent(system);

        }//end method

    }
}
