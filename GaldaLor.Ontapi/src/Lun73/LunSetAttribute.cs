/*
 * Request object that sends three Required strings, name, path and value, each stored as given
 * with no checks. It is paired with LunSetAttributeResult, an empty result type, and XmlSerializer
 * leaves any null property out of the serialized request.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun73 {
  /// <summary>
  ///  $Id$
  ///  $Date$
  ///
  /// <pre>
  ///
  /// Usage:
  ///
  /// Results*:
  /// </pre>
  /// </summary>
  [XmlRoot("lun-set-attribute")]
  public class LunSetAttribute : NaApi<LunSetAttributeResult> {
    #region Properties

    ///<remarks/>
    [XmlElement("name")]
    [Required]
    public string Name {
      get { return NameField; }
      set { NameField = value; }
    }

    ///<remarks/>
    [XmlElement("path")]
    [Required]
    public string Path {
      get { return PathField; }
      set { PathField = value; }
    }

    ///<remarks/>
    [XmlElement("value")]
    [Required]
    public string Value {
      get { return ValueField; }
      set { ValueField = value; }
    }

    #endregion

    #region Fields

    private string NameField;

    private string PathField;

    private string ValueField;

    #endregion
  }
}
