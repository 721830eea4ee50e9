/*
 * Enumerates the two protocols and their standard ports, 80 and 443.
 */
namespace GaldaLor.Ontapi
{
    public enum ServerPort : int
    {
        HttpUnsecurePort = 80,
        HttpsSecurePort = 443
    }
    public enum ServerProtocol
    {
        HTTP,
        HTTPS
    }
}
