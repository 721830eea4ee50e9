/*
 * Keeps an in-memory cache of FilerCreds keyed by controller address. LoadCredentials fills the
 * cache from SCOM monitoring objects of the controller credentials class, and
 * LoadCredentialsFromFile fills it from an XML file. Both merge into the cache and overwrite
 * entries for addresses they see again. SaveCredentials commits a caller-supplied dictionary, not
 * the cache, to the management group as incremental discovery data. SaveCredentialsToFile writes
 * the cache in the same XML layout that LoadCredentialsFromFile reads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Monitoring;
using log4net;
using GaldaLor.OM.Library.Generated.DataONTAP;
using GaldaLor.OM.Library.Logger;
using GaldaLor.OM.Library.SCOM;
using System.Reflection;
using System.Text;

namespace GaldaLor.OM.Server.Utility.Credentials
{
    public class CredentialsManager
    {
        private const string VERSION = "1.0";
        private Dictionary<string, FilerCreds> credentialsCache = new Dictionary<string, FilerCreds>();

        /// <summary>
        /// Class constructor, initialize log4net
        /// </summary>
        public CredentialsManager()
        {
            LoggerUtils.InitializeLog4Net("");
        }

        /// <summary>
        ///  load credentials from SCOM ManagementPack 
        /// </summary>
        public void LoadCredentials(ManagementGroup managementGroup)
        {
            MonitoringClass msCredentialsClass = ControllerCredentials.GetMonitoringClass(managementGroup);
            // Gets every monitoring object of the credentials class; each one carries an address
            // and a serialized credentials string.
            ReadOnlyCollection<MonitoringObject> credentialsPool = managementGroup.GetMonitoringObjects(msCredentialsClass);

            foreach (MonitoringObject credentials in credentialsPool)
            {
                ControllerCredentials credDiscovered = new ControllerCredentials(credentials, managementGroup);
                string address = credDiscovered.MC_IPAddress;
                string userIdAndDomain = credDiscovered.MC_Credentials;
                // Rebuilds FilerCreds by parsing the string that SaveCredentials stored from
                // FilerCreds.ToString().
                FilerCreds filerCredsDiscovered = new FilerCreds(userIdAndDomain);
                // Objects that fail this check are skipped, and any cached entry for their address
                // is left as it was.
                if (filerCredsDiscovered.IsFilerNameAndUserIdNotEmpty())
                {
                    // The indexer overwrites, so if two objects share an address, the one
                    // enumerated last wins.
                    credentialsCache[address] = filerCredsDiscovered;
                }
            }
        }

        /// <summary>
        /// save credentials to SCOM ManagementPack 
        /// </summary>
        public void SaveCredentials(ManagementGroup managementGroup, Dictionary<string, FilerCreds> credentialsInfo)
        {
            // Every record goes into one batch, and nothing reaches the management group until
            // Commit runs at the end.
            IncrementalMonitoringDiscoveryData discoveryData = new IncrementalMonitoringDiscoveryData();

            foreach (KeyValuePair<string, FilerCreds> element in credentialsInfo)
            {
                if (element.Value.IsFilerNameAndUserIdNotEmpty())
                {
                    ControllerCredentials credentials = new ControllerCredentials(managementGroup);
                    // Stores the serialized form of the credentials, which LoadCredentials later
                    // parses back.
                    credentials.MC_Credentials = element.Value.ToString();
                    credentials.MC_Version = VERSION;
                    // The address becomes the key property, so saving the same address again
                    // refers to the same object.
                    credentials.SetKeyIPAddress(element.Key);
                    discoveryData.Add(credentials);
                }
            }

            MonitoringConnector cc = Utils.CreateCredentialsConnector(managementGroup);
            discoveryData.Commit(cc);
        }

        /// <summary>
        /// get FilerCreds by IpAddress in cache 
        /// </summary>
        public FilerCreds GetCredentialsByAddress(string address)
        {
            // An unknown address returns a new default FilerCreds rather than null and does not
            // add it to the cache.
            if (credentialsCache.ContainsKey(address))
            {
                return credentialsCache[address];
            }
            return new FilerCreds();
        }

        /// <summary>
        /// set FilerCreds to cache by IpAddress 
        /// </summary>
        public void SetFilerCredentialsByAddress(string address, FilerCreds credentials)
        {
            // Removing first keeps Add from throwing on an existing key; the net effect is
            // replace-or-insert.
            if (credentialsCache.ContainsKey(address))
            {
                credentialsCache.Remove(address);
            }
            credentialsCache.Add(address, credentials);
        }

        /// <summary>
        /// load credentials from a xml format file 
        /// </summary>
        public bool LoadCredentialsFromFile(string filename)
        {
            bool success = true;

            try
            {
                XmlDocument xdoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched while loading.
                xdoc.XmlResolver = null;
                xdoc.Load(filename);
                XmlElement rootNode = xdoc.DocumentElement;

                // Matches Record elements at any depth below the root, by exact, case-sensitive
                // tag name.
                XmlNodeList controllerList = rootNode.GetElementsByTagName("Record");
                for (int index = 0; index < controllerList.Count; index++)
                {
                    FilerCreds head = new FilerCreds();
                    String address = "";

                    // Child elements are matched case-insensitively by local name, unknown ones
                    // are ignored, and a repeated element keeps its last value.
                    foreach (XmlNode node in controllerList[index])
                    {
                        if(node.LocalName.Equals("Userid", StringComparison.InvariantCultureIgnoreCase))
                        {
                            head.Userid = node.InnerText;
                        } else if (node.LocalName.Equals("Password", StringComparison.InvariantCultureIgnoreCase))
                        {
                            head.Password = node.InnerText;
                        } else if (node.LocalName.Equals("Credentials", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Only the password is taken from the parsed Credentials string; if
                            // both Password and Credentials appear, whichever comes later wins.
                            head.Password = new FilerCreds(node.InnerText).Password;
                        } else if (node.LocalName.Equals("RequireHttps", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // bool.Parse accepts "True" or "False" in any case; other text throws
                            // FormatException, which the XmlException handler does not catch, so
                            // records cached before it stay.
                            head.RequireHttps = bool.Parse(node.InnerText);
                        } else if (node.LocalName.Equals("Domain", StringComparison.InvariantCultureIgnoreCase))
                        {
                            head.Domain = node.InnerText;
                        } else if (node.LocalName.Equals("Address", StringComparison.InvariantCultureIgnoreCase))
                        {
                            address = node.InnerText;
                        } else if (node.LocalName.Equals("Controller", StringComparison.InvariantCultureIgnoreCase))
                        {
                            head.FilerName = node.InnerText;
                        }
                    }
                    // Records with no Address, or an empty one, are dropped.
                    if (!String.IsNullOrEmpty(address))
                    {
                        credentialsCache[address] = head;
                    }
                }
            }
            catch (XmlException)
            {
                // Malformed XML fails inside Load before any record is read, so the cache is
                // unchanged and the method returns false.
                success = false;
            }
            return success;
        }

        /// <summary>
        /// save credentials to a xml format file
        /// </summary>
        public bool SaveCredentialsToFile(string filename)
        {
            bool success = true;

            try
            {
                // Creates or overwrites the file, encoded as UTF-8.
                XmlTextWriter xtw = new XmlTextWriter(filename, Encoding.UTF8);
                // Writes an XML declaration marked standalone="yes".
                xtw.WriteStartDocument(true);
                xtw.WriteStartElement("DataONTAP");

                // write starting tag of Header
                xtw.WriteStartElement("Header");
                xtw.WriteElementString("Description", "filer credentials");
                xtw.WriteElementString("Version", VERSION);
                // write closing tag of Header
                xtw.WriteEndElement();

                // write starting tag of Body
                xtw.WriteStartElement("Body");
                // write starting tag of Records
                xtw.WriteStartElement("Records");

                // The password is written only inside the Credentials string, which is where the
                // loader reads it from.
                foreach (KeyValuePair<string, FilerCreds> record in credentialsCache)
                {
                    xtw.WriteStartElement("Record");
                    xtw.WriteElementString("Address", record.Key);
                    xtw.WriteElementString("Controller", record.Value.FilerName);
                    xtw.WriteElementString("Userid", record.Value.Userid);
                    xtw.WriteElementString("Credentials", record.Value.ToString());
                    xtw.WriteElementString("Domain", record.Value.Domain);
                    // Produces "True" or "False", which bool.Parse reads back on load.
                    xtw.WriteElementString("RequireHttps", record.Value.RequireHttps.ToString());
                    xtw.WriteEndElement();
                }

                // Closes the still-open Records, Body and DataONTAP elements.
                xtw.WriteEndDocument();
                xtw.Flush();
                xtw.Close();
            }
            catch (Exception)
            {
                // Any exception, including I/O errors, makes the method return false, and the file
                // may be left partly written.
                success = false;
            }
            return success;
        }

        #region Logging

        /// <summary>
        /// log4net for logging
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Logging
    }
}
