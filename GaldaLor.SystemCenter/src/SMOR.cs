/*
 * Provides retention tag strings and two helpers for flags kept as ScKeyValue text. One helper
 * marks or reads a request as internal through its Context. The other reads the delete_backups
 * option from operation data.
 */
using System;
using GaldaLor.Host.Management.DataContractTypes;

namespace GaldaLor.SystemCenter
{
    public static class ScRetentionConstants
    {
        //constant for retention settigs tag
        public static string _olderthan = "Older than (days)";
        public static string _inexcess = "In excess of ";

        //constant for backup option tag
        public static string _delete_backups = "delete_backups";
    }


    public static class ScWebServiceRequestHelper
    {
        /// <summary>
        /// Returns false when the request, its Context or the entry is null. Otherwise
        /// Convert.ToBoolean accepts True or False in any case, and other text throws a
        /// FormatException that is not caught here.
        /// </summary>
        public static bool IsInternalRequest(ScRequest request)
        {
            bool bIsInternalRequest = false;

            if ((request != null) &&
                (request.Context != null) &&
                (request.Context[ScKeys._internal_req] != null))
            {
                bIsInternalRequest = Convert.ToBoolean(request.Context[ScKeys._internal_req].Value);
            }

            return bIsInternalRequest;
        }

        public static void SetInternalRequest(ScRequest request, Boolean param)
        {
            if ((request != null) && (request.Context != null))
            {
                // Writes the flag as the text True or False, tagged with Types._bool; without a
                // Context nothing is written.
                request.Context[ScKeys._internal_req] = new ScKeyValue(ScKeys._internal_req, param == true ? "True" : "False", Types._bool);
            }
        }
    }

    public static class ScRetentionHelper
    {
        /// <summary>
        /// Enabled only when the value equals true, ignoring case; a null, empty or other value, or
        /// any exception, gives false.
        /// </summary>
        public static bool IsRetentionEnabled(ScOperationData data)
        {
            try
            {
                if (data == null)
                    return false;

                ScKeyValue keyvalue = data[ScRetentionConstants._delete_backups];
                if ((keyvalue != null) && !String.IsNullOrEmpty(keyvalue.Value))
                {
                    if (keyvalue.Value.ToLower() == "true".ToLower())
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
            catch
            {
                return false;
            }

        }
    }
}
