/*
 * Keeps StorageSystem objects in a typed list built on CollectionBase that can be serialized, with
 * an XML root named StorageSystems. Items are added, removed and read by index.
 */
using System;
using System.Xml;
using System.Collections;

namespace GaldaLor.SystemCenter
{
    [Serializable()]
    [System.Xml.Serialization.XmlRoot("StorageSystems")]
    public class StorageSystemsCollection: System.Collections.CollectionBase
    {
        public void Add(StorageSystems.StorageSystem system)
        {
            InnerList.Add(system);
        }

        public void Update(int index, StorageSystems.StorageSystem system)
        {
            InnerList.Insert(index, system);
        }

        public void Delete(StorageSystems.StorageSystem system)
        {
            // Removes only the first entry equal to the argument, and does nothing if none
            // matches.
            InnerList.Remove(system); 
        }

        public StorageSystems.StorageSystem this[int index]
        {
            // The indexer is read-only, and an index outside 0 to Count-1 throws.
            get{return (StorageSystems.StorageSystem) InnerList[index];}
        }
    }
}
