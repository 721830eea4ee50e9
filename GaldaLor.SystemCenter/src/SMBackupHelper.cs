/*
 * Holds two sets of fixed strings. The first names backup identification tags: a standard tag, one
 * per schedule period, and an unlimited one. The second names the backup options: replication,
 * commands run before and after, script hosts and their arguments, saved-state backup, and policy
 * id and name. All are public static fields without readonly, so any code can reassign them.
 */
namespace GaldaLor.SystemCenter
{
    ///////////////////SMBackupIdentificationTags///////////////////
    #region Class
    public static class ScBackupIdentificationTags
    {
        public static string _standard = "Standard";
        public static string _hourly = "Hourly";
        public static string _daily = "Daily";
        public static string _weekly = "Weekly";
        public static string _monthly = "Monthly";
        public static string _unlimited = "Unlimited";
    }
    #endregion

    ///////////////////SMBackupOptionsTags///////////////////
    #region Class
    public static class ScBackupOptionsTags
    {
        public static string _replication = "Replication Option";
        public static string _runPostCmd = "Run Command After";
        public static string _runPreCmd = "Run Command Before";
        public static string _backupIdentificationTag = "Backup Identification Tags";
        public static string _postScriptHost = "Post Script Host";
        public static string _preScriptHost = "Pre Script Host";
        public static string _allHost = "All Hosts";
        public static string _pre_args = "pre script arguments";
        public static string _post_args = "post script arguments";
        public static string _allow_savedstate_backup = "Allow saved state backup";
        /// <summary>
        /// Unlike the other option tags, these two values are lowercase identifiers joined by an
        /// underscore rather than readable phrases.
        /// </summary>
        public static string _policy_id = "policy_id";
        public static string _policy_name = "policy_name";
    }
    #endregion
}
