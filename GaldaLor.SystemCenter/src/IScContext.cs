/*
 * Two indexers: key to ScKeyValue, and key plus type string to string.
 */
namespace GaldaLor.SystemCenter
{
    public interface IScContext
    {
        ScKeyValue this[string key]
        {
            get;
            set;
        }

        string this[string key, string strType]
        {
            get;
            set;
        }
    }
}
