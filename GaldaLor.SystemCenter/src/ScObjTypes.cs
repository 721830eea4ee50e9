/*
 * Two public static type tags, with string values pg and vm.
 */
namespace GaldaLor.SystemCenter
{
    ///////////////////SMObjTypes///////////////////
    #region Class
    public static class ScObjTypes
    {
        public static string _pg = "pg";
        public static string _hvvm = "vm";
    }
    #endregion
}
