using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Cifs {
  /// <summary>
  ///  $Id$
  ///  $Date$
  ///
  /// <pre>
  /// </pre>
  /// </summary>
  [XmlRoot("cifs-setup-site")]
  public class CifsSetupSite : NaSerializable {
    #region Properties
    #endregion

    #region Fields
    #endregion
  }
}
