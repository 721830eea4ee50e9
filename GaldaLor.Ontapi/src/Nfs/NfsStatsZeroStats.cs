/*
 * The class adds no elements to the nfs-stats-zero-stats request and expects
 * NfsStatsZeroStatsResult back.
 */
namespace GaldaLor.Ontapi.Filer.Nfs;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("nfs-stats-zero-stats")]
public class NfsStatsZeroStats : NaApi<NfsStatsZeroStatsResult> {
}
