/*
 * Keeps one shared registry of filer connections keyed by server name, so code can reuse an
 * NaFiler instead of opening a new one. The dictionary is static and every lookup, insert and
 * removal takes the same lock. Names are lowercased before use, so lookups ignore case.
 */
using GaldaLor.Ontapi.Filer;
using System.Collections.Generic;

namespace GaldaLor.SystemCenter
{
    public class StorgeSystemInstanceList
    {
        /// <summary>
        /// The single instance returned by GetUniqueInstance, created on the first call.
        /// </summary>
        private static StorgeSystemInstanceList uniqueInstance;
        private static object mutex = new object();

        /// <summary>
        /// The map is static, so every instance works on the same entries; keys are always
        /// lowercased server names.
        /// </summary>
        private static Dictionary<string, NaFiler> storgeSystemInstanceList = new Dictionary<string, NaFiler>();

        /// <summary>
        /// Creates the instance on the first call and returns the same object on every later call.
        /// </summary>
        public static StorgeSystemInstanceList GetUniqueInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new StorgeSystemInstanceList();
            }
            return uniqueInstance;
        }

        /// <summary>
        /// Returns the cached filer for the server, or null when none has been added; the name is
        /// lowercased first, so "FilerA" finds an entry added as "filera".
        /// </summary>
        public NaFiler GetStorageSystemInstance(string serverName)
        {
            NaFiler oFiler = null;

            LogUtility.WriteLog("GetStorageSystemInstance called with server name = " + serverName);
            try
            {
                lock (mutex)
                {
                    serverName = serverName.ToLower();
                    if (storgeSystemInstanceList.ContainsKey(serverName))
                    {
                        LogUtility.WriteLog("GetStorageSystemInstance found the instance");
                        oFiler = storgeSystemInstanceList[serverName];
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                LogUtility.WriteLog("GetStorageSystemInstance returned");
            }

            return oFiler;
        }

        /// <summary>
        /// Stores the instance only if no entry exists for the lowercased name; a second add for
        /// the same server is ignored and the first instance stays.
        /// </summary>
        public void AddStorageSystemInstance(string serverName, NaFiler instance)
        {
            LogUtility.WriteLog("StorageSystemInstance called with server name = " + serverName);
            try
            {
                lock (mutex)
                {
                    serverName = serverName.ToLower();
                    if (!storgeSystemInstanceList.ContainsKey(serverName))
                    {
                        LogUtility.WriteLog("StorageSystemInstance added to the list for the first time");
                        storgeSystemInstanceList[serverName] = instance;
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                LogUtility.WriteLog("StorageSystemInstance returned");
            }
        }

        /// <summary>
        /// Drops the entry for the lowercased name if present; an unknown name changes nothing. The
        /// removed NaFiler is not disposed or closed here.
        /// </summary>
        public void RemoveStorageSystemInstance(string serverName)
        {
            try
            {
                lock (mutex)
                {
                    serverName = serverName.ToLower();
                    if (storgeSystemInstanceList.ContainsKey(serverName))
                    {
                        storgeSystemInstanceList.Remove(serverName);
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
