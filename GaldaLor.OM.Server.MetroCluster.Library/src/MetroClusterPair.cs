namespace GaldaLor.OM.Server.MetroCluster.Library
{
    /// <summary>
    /// One discovered DataONTAP.MetroCluster.ControllerPair: the property strings as stored (the two
    /// sides joined with "&lt;--&gt;") and split into the two sides.
    /// </summary>
    public class MetroClusterPair
    {
        public string uuid;
        public string addressesString;
        public string rlmAddressesString;
        public string namesString;
        public string serialNumbersString;
        public string type;
        public string[] addresses;
        public string[] rlmAddresses;
        public string[] names;
        public string[] serialNumbers;
    }
}
