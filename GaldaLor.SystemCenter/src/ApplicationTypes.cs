/*
 * Defines three lowercase application-kind keys: hyperv, exchange and sql.
 */
namespace GaldaLor.SystemCenter
{
    public static class ApplicationTypes
    {
        public static string _hv = "hyperv";
        public static string _exch = "exchange";
        public static string _sql = "sql";
    }
}
