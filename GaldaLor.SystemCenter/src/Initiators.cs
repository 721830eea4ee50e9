// Initiator name checks (InitiatorIscsi, InitiatorFcp): the
// iSCSI names (iqn./eui. forms) and FC world wide port names that New-Storage and the igroup
// code accept.
using System.Text.RegularExpressions;

namespace GaldaLor.SystemCenter
{
    public static class InitiatorIscsi
    {
        private static readonly Regex iqn = new Regex(@"^iqn\.\d{4}-\d{2}\.[a-z0-9]([a-z0-9\-]*[a-z0-9])?(\.[a-z0-9]([a-z0-9\-]*[a-z0-9])?)*(:[^\s]+)?$", RegexOptions.IgnoreCase);
        private static readonly Regex eui = new Regex(@"^eui\.[0-9a-f]{16}$", RegexOptions.IgnoreCase);

        public static bool ValidateName(string name)
        {
            return !string.IsNullOrEmpty(name) && name.Length <= 223 && (iqn.IsMatch(name) || eui.IsMatch(name));
        }
    }

    public static class InitiatorFcp
    {
        private static readonly Regex wwpn = new Regex(@"^([0-9a-f]{2}:){7}[0-9a-f]{2}$|^[0-9a-f]{16}$", RegexOptions.IgnoreCase);

        public static bool ValidateName(string name)
        {
            return !string.IsNullOrEmpty(name) && wwpn.IsMatch(name);
        }
    }
}
