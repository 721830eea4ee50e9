// ZAPIUtils of GaldaLor.SCI.Common.Library, missing from the first commit: the controller
// connection as 015 calls it, handed on to the one implementation in 005
// (GaldaLor.OM.Library.ZAPI.ZAPIUtils).
using System.Net;
using GaldaLor.Ontapi.Filer;

namespace GaldaLor.SCI.Common.Library
{
    public static class ZAPIUtils
    {
        public static NaFiler GetFilerConnection(IPAddress address, string user, string password, bool ssl)
        {
            return GaldaLor.OM.Library.ZAPI.ZAPIUtils.GetFilerConnection(address, user, password, ssl);
        }

        public static NaFiler GetFilerConnection(string host, string user, string password, bool ssl)
        {
            return GaldaLor.OM.Library.ZAPI.ZAPIUtils.GetFilerConnection(host, user, password, ssl);
        }
    }
}
