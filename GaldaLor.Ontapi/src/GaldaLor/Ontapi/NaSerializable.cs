namespace GaldaLor.Ontapi
{
    /// <summary>
    /// Base of every ONTAPI record, request and result: a plain object that XmlSerializer writes
    /// and reads, checked against its Validate attributes by NaApi.Invoke.
    /// </summary>
    public class NaSerializable
    {
        public NaSerializable()
        {
        }
    }
}
