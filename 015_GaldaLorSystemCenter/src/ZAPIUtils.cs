// ZAPIUtils of GaldaLor.SCI.Common.Library, missing from the first commit: the controller
// connection as 015 asks for it. TEMPORARY until 005's ZAPIUtils builds.
using System.Net;
using GaldaLor.Ontapi.Filer;

namespace GaldaLor.SCI.Common.Library
{
    public static class ZAPIUtils
    {
        public static NaFiler GetFilerConnection(IPAddress address, string user, string password, bool ssl)
        {
            return new NaFiler(address, new NetworkCredential(user, password), ssl);
        }

        public static NaFiler GetFilerConnection(string host, string user, string password, bool ssl)
        {
            return new NaFiler(host, new NetworkCredential(user, password), ssl);
        }
    }
}
