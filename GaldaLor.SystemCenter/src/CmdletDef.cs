/*
 * Groups of short string keys for cmdlet parameters: the first group covers clone jobs, the second
 * covers storage access. The second group has several keys for the same setting, so one option can
 * be given under more than one short name.
 */
namespace GaldaLor.SystemCenter
{
    public static class CmdletDef
    {
        public const string _destHost = "dhs";
        public const string _scvmmHost = "vmms";
        public const string _noofclones = "nc";
        public const string _templateName = "tn";
        public const string _cloneInSameLUN = "csml";
        public const string _baseVMName = "bv";
        public const string _bStartVM = "svm";
        public const string _JobGuid = "jgid";
        public const string _bJustClone = "jcl";

        public const string _server = "s";
        public const string _vmid = "resid";
        public const string _vmname = "resname";
        public const string _system = "system";
        public const string _user = "usr";
        public const string _password = "pwd";
        public const string _protocol = "pro";
        /// <summary>
        /// Mount point has three keys (d, mp, mount), while storage path, size and initiator name
        /// have two each.
        /// </summary>
        public const string _mountpoint = "d";
        public const string _mountpoint1 = "mp";
        public const string _mountpoint2 = "mount";
        public const string _storagepath = "p";
        public const string _storagepath1 = "path";
        public const string _size = "z";
        public const string _size1 = "sz";
        public const string _initiatorname = "i";
        public const string _initiatorname1 = "initiator";
        public const string _force = "f";
    }
}
