using GaldaLor.OM.Library.Logger;

namespace GaldaLor.OM.Server.Utility
{
    /// <summary>
    /// The name the server libraries use for GaldaLor.OM.Library.Logger.LoggerUtils
    /// (LoggerUtilsClass.InitializeLog4Net reaches the same code).
    /// </summary>
    public class LoggerUtilsClass : LoggerUtils
    {
    }
}
