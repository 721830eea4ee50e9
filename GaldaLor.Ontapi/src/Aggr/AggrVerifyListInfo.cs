/*
 * Request body for the aggr-verify-list-info call, written by XmlSerializer and tied through NaApi
 * to AggrVerifyListInfoResult as its reply type.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Aggr {
    [XmlRoot("aggr-verify-list-info")]
    public class AggrVerifyListInfo : NaApi<AggrVerifyListInfoResult> {
        private string AggregateField;
        /// <summary>
        /// Not marked Required, so it may stay null, and XmlSerializer then leaves the aggregate
        /// element out of the request.
        /// </summary>
        [XmlElement("aggregate")]
        public string Aggregate {
            get {
                return AggregateField;
            }
            set {
                AggregateField = value;
            }
        }
    }
}
