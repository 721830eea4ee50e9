/*
 * Reply to lun-config-check-info. It holds six independent lists, one for each kind of finding in
 * the configuration check, and each list has its own wrapper and item element names. No list is
 * marked Required, so a list whose wrapper is missing from the reply stays null. The caller must
 * handle a null list and an empty list separately.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
using GaldaLor.Ontapi.Filer.Lun;


namespace GaldaLor.Ontapi.Filer.Lun73 {
    [XmlRoot("results")]    public class LunConfigCheckInfoResult : ApiResult {
        /// <summary>
        /// Backing field for the list of alua-setting-mismatch-initiator-group items; its name ends
        /// in Info, but its items are groups.
        /// </summary>
        private AluaSettingMismatchInitiatorGroup[] AluaSettingMismatchInfoField;
        private AluaSettingMismatchInitiatorInfo[] AluaSettingMismatchInitiatorsField;
        private FcpDownHbaInfo[] FcpDownHbasField;
        private InvalidVsaSettingInfo[] InvalidVsaSettingsField;
        private MixedOstypeInitiatorInfo[] MixedOstypeInitiatorsField;
        private MixedVsaInitiatorInfo[] MixedVsaInitiatorsField;
        /// <summary>
        /// The wrapper name alua-setting-mismatch-info maps to group items, while the next
        /// property, AluaSettingMismatchInitiators, holds the per-initiator items.
        /// </summary>
        [XmlArray("alua-setting-mismatch-info")]
        [XmlArrayItem("alua-setting-mismatch-initiator-group")]
        public AluaSettingMismatchInitiatorGroup[] AluaSettingMismatchInfo {
            get {
                return AluaSettingMismatchInfoField;
            }
            set {
                AluaSettingMismatchInfoField = value;
            }
        }
        /// <summary>
        /// Per-initiator list: each alua-setting-mismatch-initiator-info child becomes one item.
        /// </summary>
        [XmlArray("alua-setting-mismatch-initiators")]
        [XmlArrayItem("alua-setting-mismatch-initiator-info")]
        public AluaSettingMismatchInitiatorInfo[] AluaSettingMismatchInitiators {
            get {
                return AluaSettingMismatchInitiatorsField;
            }
            set {
                AluaSettingMismatchInitiatorsField = value;
            }
        }
        /// <summary>
        /// One fcp-down-hba-info item for each entry inside fcp-down-hbas; stays null when the
        /// wrapper is absent.
        /// </summary>
        [XmlArray("fcp-down-hbas")]
        [XmlArrayItem("fcp-down-hba-info")]
        public FcpDownHbaInfo[] FcpDownHbas {
            get {
                return FcpDownHbasField;
            }
            set {
                FcpDownHbasField = value;
            }
        }
        /// <summary>
        /// Items are read from invalid-vsa-setting-info children of invalid-vsa-settings.
        /// </summary>
        [XmlArray("invalid-vsa-settings")]
        [XmlArrayItem("invalid-vsa-setting-info")]
        public InvalidVsaSettingInfo[] InvalidVsaSettings {
            get {
                return InvalidVsaSettingsField;
            }
            set {
                InvalidVsaSettingsField = value;
            }
        }
        /// <summary>
        /// Items are read from mixed-ostype-initiator-info children of mixed-ostype-initiators.
        /// </summary>
        [XmlArray("mixed-ostype-initiators")]
        [XmlArrayItem("mixed-ostype-initiator-info")]
        public MixedOstypeInitiatorInfo[] MixedOstypeInitiators {
            get {
                return MixedOstypeInitiatorsField;
            }
            set {
                MixedOstypeInitiatorsField = value;
            }
        }
        /// <summary>
        /// Items are read from mixed-vsa-initiator-info children of mixed-vsa-initiators; like the
        /// other five lists, it is optional.
        /// </summary>
        [XmlArray("mixed-vsa-initiators")]
        [XmlArrayItem("mixed-vsa-initiator-info")]
        public MixedVsaInitiatorInfo[] MixedVsaInitiators {
            get {
                return MixedVsaInitiatorsField;
            }
            set {
                MixedVsaInitiatorsField = value;
            }
        }
    }
}
