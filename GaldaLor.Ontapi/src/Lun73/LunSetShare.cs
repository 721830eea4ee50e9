/*
 * Request object that carries two Required strings, path and share-type, and is paired with the
 * empty LunSetShareResult. Share-type values are not checked here: the setter stores whatever
 * string it is given, and null leaves the element out.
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
  [XmlRoot("lun-set-share")]
  public class LunSetShare : NaApi<LunSetShareResult> {
    #region Properties

    ///<remarks/>
    [XmlElement("path")]
    [Required]
    public string Path {
      get { return PathField; }
      set { PathField = value; }
    }

    ///<remarks/>
    [XmlElement("share-type")]
    [Required]
    public string ShareType {
      get { return ShareTypeField; }
      set { ShareTypeField = value; }
    }

    #endregion

    #region Fields

    private string PathField;

    private string ShareTypeField;

    #endregion
  }
}
