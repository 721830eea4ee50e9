/*
 * Sets up logging to "GaldaLorSCI.log" and records enter and exit lines. The static constructor
 * runs this once on first use of the class, and any exception is written to the log instead of
 * being thrown.
 */
using System;
using GaldaLor.Ontapi;

namespace GaldaLor.SystemCenter
{
    public static class ConfigManager
    {
        static ConfigManager()
        {
            // Because of this, merely touching ConfigManager sets up logging, and each later
            // explicit call to Initialize repeats the same steps.
            ConfigManager.Initialize();
        }


        public static void Initialize()
        {
            try
            {
                LogUtility.GetUniqueInstance("GaldaLorSCI.log");
                LogManager.Log("ConfigManager::Initialize - Enter");

                LogManager.Log("ConfigManager::Initialize - Exit");
            }
            catch (System.Exception ex)
            {
                LogManager.Log("An error occured in ConfigManager::Initialize" + ScExceptionHandler.FormatEx(ex));
            }
            catch
            {
                LogManager.Log("An unexpected error occured in ConfigManager::Initialize");
            }

        }//end static ConfigManager()

    }//end class ConfigManager 

}//end namespace
