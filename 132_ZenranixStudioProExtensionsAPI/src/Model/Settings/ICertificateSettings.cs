/*
 * Project settings part holding an ordered certificate list, read back as a read-only list and
 * changed through add, remove and insert at an index.
 */
using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Settings
{
  public interface ICertificateSettings : IProjectSettingsPart
  {
    IReadOnlyList<ICertificate> GetCertificates();

    void AddCertificate(ICertificate certificate);
    void RemoveCertificate(ICertificate certificate);
    void InsertCertificate(int index, ICertificate certificate);
  }
}
