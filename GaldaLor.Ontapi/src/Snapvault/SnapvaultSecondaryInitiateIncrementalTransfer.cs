/*
 * Sends snapvault-secondary-initiate-incremental-transfer with a required secondary path, an
 * optional primary snapshot and an optional transfer rate.
 */
namespace GaldaLor.Ontapi.Filer.Snapvault;

using System;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("snapvault-secondary-initiate-incremental-transfer")]
public class SnapvaultSecondaryInitiateIncrementalTransfer : NaApi<SnapvaultSecondaryInitiateIncrementalTransferResult> {
    /// <summary>
    /// The Range upper bound 4294967295 exceeds int.MaxValue but fits in a long. Any assignment,
    /// even null, sets MaxTransferRateSpecified, so XmlSerializer then writes the element.
    /// </summary>
    [XmlElement("max-transfer-rate")]
    [Range(1, 4294967295)]
    public Nullable<long> MaxTransferRate {

        get;
        set {
            this.MaxTransferRateSpecified = true;
            field = value;
        }

    }

    // Flag to indicate whether MaxTransferRate was set
    [XmlIgnore]
    public bool MaxTransferRateSpecified;

    [XmlElement("primary-snapshot")]
    public string PrimarySnapshot {

        get;
        set;

    }

    [XmlElement("secondary-path")]
    [Required]
    public string SecondaryPath {

        get;
        set;

    }
}
