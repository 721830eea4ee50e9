/*
 * Holds a single license name string in the public static field smhv_licence.
 */
namespace GaldaLor.SystemCenter
{
    #region Class
    public static class SnapManagerLicense
    {
        #region Fields

        public static string smhv_licence = "snapmanager_hyperv";

        #endregion
    }
    #endregion
}
