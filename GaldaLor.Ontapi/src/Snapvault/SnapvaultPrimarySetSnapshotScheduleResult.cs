/*
 * Reply to snapvault-primary-set-snapshot-schedule, which has no fields.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Snapvault {
    [XmlRoot("results")]    public class SnapvaultPrimarySetSnapshotScheduleResult : ApiResult {
    }
}
