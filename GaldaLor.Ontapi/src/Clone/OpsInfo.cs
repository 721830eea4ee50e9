/*
 * Describes the progress of one clone operation as an XmlSerializer-mapped object: its
 * identifiers, source and destination files, state, block counts, error and completion percentage.
 * BlocksCopied, Error, PercentDone and TotalBlocks are plain value types paired with Specified
 * flags that their setters raise, so an unset count, which defaults to zero, is left out instead
 * of being sent as zero. CloneState is the one property marked Required.
 */
using System;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Clone {
  /// <summary>
  /// A description of the status of a clone operation.
  /// $Release$
  /// $Date$
  /// </summary>
  [XmlRoot("ops-info")]
  public class OpsInfo : NaSerializable {
    #region Properties

    ///<remarks/>
    [XmlArray("block-ranges")]
    [XmlArrayItem("block-range")]
    public BlockRange[] BlockRanges {
      get { return BlockRangesField; }
      set { BlockRangesField = value; }
    }

    ///<remarks/>
    [XmlElement("blocks-copied")]
    [Range(0.0, 1.8446744073709552E+19)]
    public long BlocksCopied {
      // Because the type is a non-nullable long, an unassigned value reads as 0, so check
      // BlocksCopiedSpecified to tell a real zero from an absent element. A caller comparing it
      // with TotalBlocks, for example 250 of 1000 blocks, does that arithmetic itself; this class
      // computes nothing.
      get { return BlocksCopiedField; }
      set {
        BlocksCopiedField = value;
        BlocksCopiedSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean BlocksCopiedSpecified;

    ///<remarks/>
    [XmlElement("clone-id")]
    public CloneId CloneId {
      get { return CloneIdField; }
      set { CloneIdField = value; }
    }

    ///<remarks/>
    [XmlElement("clone-state")]
    [Required]
    public string CloneState {
      get { return CloneStateField; }
      set { CloneStateField = value; }
    }

    ///<remarks/>
    [XmlElement("clone-type")]
    public string CloneType {
      get { return CloneTypeField; }
      set { CloneTypeField = value; }
    }

    ///<remarks/>
    [XmlElement("destination-file")]
    public string DestinationFile {
      get { return DestinationFileField; }
      set { DestinationFileField = value; }
    }

    ///<remarks/>
    [XmlElement("error")]
    public long Error {
      // Reads as 0 when the reply had no error element; ErrorSpecified tells that apart from an
      // explicit error value of 0.
      get { return ErrorField; }
      set {
        ErrorField = value;
        ErrorSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean ErrorSpecified;

    ///<remarks/>
    [XmlElement("percent-done")]
    [Range(0, 100)]
    public int PercentDone {
      // The declared range is 0 to 100, but the setter stores any int without checking it and
      // marks the element specified.
      get { return PercentDoneField; }
      set {
        PercentDoneField = value;
        PercentDoneSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean PercentDoneSpecified;

    ///<remarks/>
    [XmlElement("reason")]
    public string Reason {
      get { return ReasonField; }
      set { ReasonField = value; }
    }

    ///<remarks/>
    [XmlElement("source-file")]
    public string SourceFile {
      get { return SourceFileField; }
      set { SourceFileField = value; }
    }

    ///<remarks/>
    [XmlElement("total-blocks")]
    [Range(0.0, 1.8446744073709552E+19)]
    public long TotalBlocks {
      get { return TotalBlocksField; }
      set {
        TotalBlocksField = value;
        TotalBlocksSpecified = true;
      }
    }

    /// <remarks/>
    [XmlIgnore]
    public Boolean TotalBlocksSpecified;

    #endregion

    #region Fields

    private BlockRange[] BlockRangesField;

    private long BlocksCopiedField;

    private CloneId CloneIdField;

    private string CloneStateField;

    private string CloneTypeField;

    private string DestinationFileField;

    private long ErrorField;

    private int PercentDoneField;

    private string ReasonField;

    private string SourceFileField;

    private long TotalBlocksField;
    #endregion
  }
}
