/*
 * Defines string constants used as keys and values in request and operation data. ScKeys holds key
 * names, ScOpTypes operation type values, Types the type tags stored beside a value in ScKeyValue,
 * and OpTempdata further key names. All are public static fields without readonly, so any code
 * could reassign them at run time.
 */
using GaldaLor.Host.Management.DataContractTypes;

namespace GaldaLor.SystemCenter
{
    public static class ScKeys
    {
        public static string _report = "report";

        //Filter keys
        public static string _vm_id = "vm_id";

        public static string _op_type = "op_type";
        public static string _host_name = "host_name";
        public static string _restore_host = "restore_host";
        public static string _restore_to_alternate_host = "restore_to_alternate_host";

        /// <summary>
        /// ScWebServiceRequestHelper writes and reads the internal-request flag under this key as
        /// the text True or False.
        /// </summary>
        public static string _internal_req = "internal_request";
        public static string _redirected_to_owner = "redirected_to_owner";
        public static string _redirected_to_snapinfo_owner = "redirected_to_snapinfo_owner";


        //Individual backup verification option toggle, used for GUI only but continue support
        public static string _verify_snapshots = "verify_snapshots";

        public static string backup_request = "backup_request";
        public static string policy_data = "policy_data";
        public static string vm_data = "vm_data";
        public static string cluster = "cluster";
        public static string repository = "repository";
        public static string context = "context";
        public static string delete_metadata_only = "delete_metadata_only";
        public static string delete_request = "delete_request";
        public static string backup_id = "backup_id";
        public static string backup_name = "backup_name";

        public static string id = "id";
        public static string process_pre_script = "process_pre_script";
        public static string process_post_script = "process_post_script";
        public static string host = "host";
        public static string pgidfilter = "pgidfilter";

        public static string _scheduled_req = "scheduled_request";

        //NOTE: Be careful while using the keywords, it should match for future versions
        public static string _SnapInfoName_var_value = "SnapInfoName_var_value";
        public static string _VMSnapshot_var_value = "VMSnapshot_var_value";
        public static string _SnapInfoSnapshot_var_value = "SnapInfoSnapshot_var_value";
        /// <summary>
        /// Unlike the three keys above it, this value begins with an underscore, so its text is the
        /// same as the field name.
        /// </summary>
        public static string _SnapInfo_update_for_snapmirror = "_SnapInfo_update_for_snapmirror";
    }

    public static class ScOpTypes
    {
        public static string _backup = "backup";
        public static string _restore = "restore";
        public static string _config = "config";
        public static string _delete = "delete";
        public static string _debug = "debug";
        public static string _allreports = "allreports";
    }

    public static class Types
    {
        /// <summary>
        /// SetInternalRequest pairs _bool with a True or False value, so a reader of the value can
        /// tell how to convert it.
        /// </summary>
        public static string _str = "str";
        public static string _int = "int";
        public static string _datetime = "datetime";
        public static string _bool = "bool";
    }

    public static class OpTempdata
    {
        public static string _reportcreated = "reportcreated";
        public static string _repornamefilter = "reportnamefilter";
        public static string _repordaysfilter = "reportdaysfilter";
        public static string _repordetailed = "reportdetailed";
        public static string _vmlastresult = "vmlastresult";
    }
}
