/*
 * A certificate element: its raw byte data plus an authority or client type.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Settings
{
  public enum CertificateType {
    Authority = 0,
    Client = 1
  }

  public interface ICertificate : IElement
  {
    CertificateType Type { get; set; }
    byte[] Data { get; set; }
  }
}
