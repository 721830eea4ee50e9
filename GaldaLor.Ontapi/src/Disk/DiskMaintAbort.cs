/*
 * Request object, tied by its generic argument to DiskMaintAbortResult, that carries the disks to
 * act on. Its single Required property serializes as a disks wrapper with one maint-disk-name
 * element per array entry.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Disk {
  /// <summary>
  ///  $Id$
  ///  $Date$
  ///
  /// <pre>
  ///
  /// Usage:
  ///
  /// Results*:
  ///    maint-abort-status[]*: maint-abort-status-info*
  /// </pre>
  /// </summary>
  [XmlRoot("disk-maint-abort")]
  public class DiskMaintAbort : NaApi<DiskMaintAbortResult> {
    #region Properties

    ///<remarks/>
    [XmlArray("disks")]
    [XmlArrayItem("maint-disk-name")]
    [Required]
    public MaintDiskName[] Disks {
      get { return DisksField; }
      set { DisksField = value; }
    }

    #endregion

    #region Fields

    private MaintDiskName[] DisksField;

    #endregion
  }
}
