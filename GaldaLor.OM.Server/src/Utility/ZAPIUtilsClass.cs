using GaldaLor.OM.Library.ZAPI;

namespace GaldaLor.OM.Server.Utility
{
    /// <summary>
    /// The name the server libraries use for GaldaLor.OM.Library.ZAPI.ZAPIUtils
    /// (ZAPIUtilsClass.X reaches the same code as ZAPIUtils.X).
    /// </summary>
    public class ZAPIUtilsClass : ZAPIUtils
    {
    }
}
