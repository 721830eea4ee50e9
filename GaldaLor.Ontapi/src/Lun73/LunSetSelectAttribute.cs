/*
 * Request object that carries two Required strings, path and select-value, and is paired with the
 * empty LunSetSelectAttributeResult. Both setters store the value unchecked, and XmlSerializer
 * leaves either element out while it is null.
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
  [XmlRoot("lun-set-select-attribute")]
  public class LunSetSelectAttribute : NaApi<LunSetSelectAttributeResult> {
    #region Properties

    ///<remarks/>
    [XmlElement("path")]
    [Required]
    public string Path {
      get { return PathField; }
      set { PathField = value; }
    }

    ///<remarks/>
    [XmlElement("select-value")]
    [Required]
    public string SelectValue {
      get { return SelectValueField; }
      set { SelectValueField = value; }
    }

    #endregion

    #region Fields

    private string PathField;

    private string SelectValueField;

    #endregion
  }
}
