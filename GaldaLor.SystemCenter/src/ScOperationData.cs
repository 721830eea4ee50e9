using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// An SC operation Id is the identifier for a long 
    /// running op started by an SC data management agent.
    /// </summary>
    [DataContract]
    public class ScOperationId
    {
        /// <summary>
        /// ParentId for associating with an application / user request Id.
        /// </summary>
        [DataMember]
        private string parentid;

        /// <summary>
        /// Id of the operation.
        /// </summary>
        [DataMember]
        private string id;

        /// <summary>
        /// Name of the Host.
        /// </summary>
        [DataMember]
        private string strHost;

        /// <summary>
        /// List of child operaton Id.
        /// </summary>
        [DataMember]
        private List<ScOperationId> childIds;

        /// <summary>
        /// public constructor
        /// </summary>
        public ScOperationId()
        {
            // parentid and id start as null. On DataContract deserialization this constructor does
            // not run, so childIds is null when it was not sent.
            strHost = string.Empty;
            childIds = new List<ScOperationId>();
        }

        /// <summary>
        /// accessor for the operation id.
        /// </summary>
        public virtual string Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }
        /// <summary>
        /// accessor for the parent id.
        /// </summary>
        public virtual string ParentId
        {
            get
            {
                return parentid;
            }

            set
            {
                parentid = value;
            }
        }

        /// <summary>
        /// accessor for the host name.
        /// </summary>
        public virtual string Host
        {
            get
            {
                return strHost;
            }

            set
            {
                strHost = value;
            }
        }

        /// <summary>
        /// accessor for list of child operation ids.
        /// </summary>
        public virtual List<ScOperationId> ChildOperations
        {
            get
            {
                return childIds;
            }

            set
            {
                childIds = value;
            }
        }
    }

    /// <summary>
    /// Data container for operations.
    /// </summary>
    [DataContract]
    public class ScOperationData
    {
        /// <summary>
        /// Container to hold the data model with key value pair.
        /// </summary>
        [DataMember]
        protected List<ScKeyValue> data = new List<ScKeyValue>() ;

        /// <summary>
        /// default constructor.
        /// </summary>
        public ScOperationData()
        {

        }

        /// <summary>
        /// Constructor for intializing ScOperationData with all the key value pairs.
        /// </summary>
        /// <param name="lstKeyValues">List of all key / value pair.</param>
        public ScOperationData(List<ScKeyValue> lstKeyValues)
        {
            data = lstKeyValues;
        }

        /// <summary>
        /// indexer / property to set value of a key pair.
        /// </summary>
        /// <param name="key">dictionary key.</param>
        /// <returns></returns>
        public virtual ScKeyValue this[string key]
        {
            get
            {
                // A null or empty key gives null. So does a missing key or a null list.
                if (string.IsNullOrEmpty(key) || data == null)
                    return null;

                foreach (ScKeyValue keypair in data)
                {
                    // Matching ignores case through ToLower, and the first match wins. An entry
                    // with a null Key throws here.
                    if (keypair.Key.ToLower() == key.ToLower())
                        return keypair;
                }

                return null ;
            }
            set
            {
                if (string.IsNullOrEmpty(key) || data == null)
                    return;

                foreach (ScKeyValue keypair in data)
                {
                    if (keypair.Key.ToLower() == key.ToLower())
                    {
                        // The matched entry is updated in place, including its Key. Setting under
                        // "a" with a value keyed "b" renames the entry to "b". value must be
                        // non-null when a match exists.
                        keypair.Key = value.Key ;
                        keypair.Type = value.Type ;
                        keypair.Value = value.Value;
                        return;
                    }
                }
                // With no match, the value object itself is appended, so later changes to it show
                // in the list. A null value is appended as a null entry.
                data.Add(value) ;
            }
        }

        /// <summary>
        /// query if operation info contains the key.
        /// </summary>
        /// <param name="key">ScKeyValue data key</param>
        /// <returns>true if the key exists else false.</returns>
        public bool ContainsKey(string key)
        {
            if (string.IsNullOrEmpty(key) || data == null)
                return false;

            foreach (ScKeyValue keypair in data)
            {
                // Uses the same case-insensitive match as the indexer.
                if (keypair.Key.ToLower() == key.ToLower())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Generic accessor for retrieving key/value pair.
        /// </summary>
        /// <typeparam name="T">Data type of the value.</typeparam>
        /// <param name="key">index into the key value pair.</param>
        /// <returns>default value of the given type.</returns>
        public T GetProperty<T>(string key)
        {
            return default(T);
        }

        /// <summary>
        /// Access key/value pair dictionary.
        /// </summary>
        public List<ScKeyValue> Dictionary
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }

        /// <summary>
        /// Accesor for the value in sc key value.
        /// </summary>
        /// <param name="key">key to get the data associated with it.</param>
        /// <param name="type">Data type of the value associated with the key.</param>
        /// <returns></returns>
        public string this[string key, string type]
        {
            get
            {
                if (data == null)
                    return string.Empty;

                foreach (ScKeyValue keypair in data)
                {
                    // Both key and type must match, ignoring case. A null key or type throws,
                    // because neither is checked.
                    if (keypair.Key.ToLower() == key.ToLower() && keypair.Type.ToLower() == type.ToLower())
                    {
                        return keypair.Value;
                    }
                }

                // A missing entry and an entry whose value is empty both return an empty string.
                return string.Empty;
            }
            set
            {
                if (data == null)
                    return;

                foreach (ScKeyValue keypair in data)
                {
                    if (keypair.Key.ToLower() == key.ToLower() && keypair.Type.ToLower() == type.ToLower())
                    {
                        keypair.Value = value;
                        return;
                    }
                }

                // Added when no entry has both this key and this type. The same key under a
                // different type makes a second entry, and the single-key indexer returns
                // whichever comes first.
                ScKeyValue valueToAdd = new ScKeyValue(key, value, type);
                data.Add(valueToAdd);
            }
        }
    }
}
