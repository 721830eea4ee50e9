/*
 * Defines two shared bracketed string tokens as public static fields.
 */
namespace GaldaLor.SystemCenter
{
    public static class CommonDef
    {
        public static string _seperator = "_[job]";
        public static string _OnDemand = "[ondemand]";
    }
}
