// ZAPIUtils of GaldaLor.SCI.Common.Library: the controller connection as ScOntapiHelper calls it,
// handed on to the one implementation in GaldaLor.OM.Library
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
