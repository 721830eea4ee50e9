using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using log4net;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using GaldaLor.OM.Server.Utility;

namespace GaldaLor.OM.Server.MetroCluster.Library
{
    /// <summary>
    /// Tie-breaker (MCTB) settings of one MetroCluster pair: whether the service watches it, how often,
    /// the RPO window, and whether the lost side is powered off through its RLM (with the RLM logins of
    /// side 1 and side 2, in the pair's name order) before the survivor takes over.
    /// </summary>
    public class MCTB_Config
    {
        public string Uuid;
        public bool Enable;
        public int IntervalSeconds;
        public int RpoSeconds;
        public bool RequireFencing;
        public string Username1;
        public string Password1;
        public string Username2;
        public string Password2;

        /// <summary>
        /// A pair can be watched: a positive poll interval, an RPO no shorter than it, and both RLM
        /// logins when fencing is required.
        /// </summary>
        public bool IsValid()
        {
            return IntervalSeconds > 0 && RpoSeconds >= IntervalSeconds
                && (!RequireFencing || (!string.IsNullOrEmpty(Username1) && !string.IsNullOrEmpty(Username2)));
        }
    }

    /// <summary>
    /// Loads the MCTB settings, kept as objects of the management pack class
    /// DataONTAP.MetroCluster.TieBreaker.Config (one per pair, keyed by the pair's uuid), and looks them
    /// up by pair uuid.
    /// </summary>
    public class MCTB_ConfigManager
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public const string CONFIG_CLASS = "DataONTAP.MetroCluster.TieBreaker.Config";

        private Dictionary<string, MCTB_Config> configCache = new Dictionary<string, MCTB_Config>();

        public MCTB_ConfigManager()
        {
        }

        /// <summary>
        /// Reads every config object of the management group; false when they can't be read.
        /// </summary>
        public bool LoadConfigData(ManagementGroup managementGroup)
        {
            try
            {
                MonitoringClass configClass = SCOMUtilsClass.GetMonitoringClass(managementGroup, CONFIG_CLASS);
                ReadOnlyCollection<MonitoringObject> configObjects = managementGroup.GetMonitoringObjects(configClass);
                Dictionary<string, MCTB_Config> configs = new Dictionary<string, MCTB_Config>();
                foreach (MonitoringObject configObject in configObjects)
                {
                    MCTB_Config config = new MCTB_Config();
                    config.Uuid = Text(configObject, configClass, "uuid");
                    config.Enable = Flag(configObject, configClass, "Enable");
                    config.IntervalSeconds = Number(configObject, configClass, "IntervalSeconds");
                    config.RpoSeconds = Number(configObject, configClass, "RpoSeconds");
                    config.RequireFencing = Flag(configObject, configClass, "RequireFencing");
                    config.Username1 = Text(configObject, configClass, "Username1");
                    config.Password1 = Text(configObject, configClass, "Password1");
                    config.Username2 = Text(configObject, configClass, "Username2");
                    config.Password2 = Text(configObject, configClass, "Password2");
                    if (!string.IsNullOrEmpty(config.Uuid))
                    {
                        configs[config.Uuid] = config;
                    }
                }
                configCache = configs;
                log.DebugFormat("LoadConfigData - {0} MCTB config(s) loaded", configs.Count);
                return true;
            }
            catch (Exception ex)
            {
                log.Error("LoadConfigData - failed to read MCTB config data", ex);
                return false;
            }
        }

        /// <summary>
        /// The settings of a pair, or null when the pair has none.
        /// </summary>
        public MCTB_Config GetConfigByUuid(string uuid)
        {
            MCTB_Config config;
            return uuid != null && configCache.TryGetValue(uuid, out config) ? config : null;
        }

        private static string Text(MonitoringObject mo, MonitoringClass mc, string property)
        {
            object value = mo.GetMonitoringPropertyValue(mc.GetMonitoringProperty(property));
            return value == null ? null : value.ToString();
        }

        private static bool Flag(MonitoringObject mo, MonitoringClass mc, string property)
        {
            string value = Text(mo, mc, property);
            return !string.IsNullOrEmpty(value) && Convert.ToBoolean(value);
        }

        private static int Number(MonitoringObject mo, MonitoringClass mc, string property)
        {
            string value = Text(mo, mc, property);
            return string.IsNullOrEmpty(value) ? 0 : Convert.ToInt32(value);
        }
    }
}
