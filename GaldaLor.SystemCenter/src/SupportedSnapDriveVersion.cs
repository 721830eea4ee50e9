/*
 * Holds a supported version, major 6 and minor 2, as two public static int fields.
 */
namespace GaldaLor.SystemCenter
{
    #region Class
    public static class SupportedSnapDriveVersion
    {
        #region Fields

        public static int MajorVersion = 6;
        public static int MinorVersion = 2;

        #endregion
    }
    #endregion
}
