using System.Xml;

namespace Zenranix.Modeler.WebUI.Forms.Exporter
{
  /// <summary>
  /// Helpers the widgets use when they write their HTML for the client.
  /// </summary>
  public static class XmlWriterUtil
  {
    /// <summary>
    /// Writes the attribute only when it has a value, so an element has no empty class or style attribute.
    /// </summary>
    public static void WriteAttributeIfNotEmpty(this XmlWriter writer, string name, string value)
    {
      if (!string.IsNullOrEmpty(value))
      {
        writer.WriteAttributeString(name, value);
      }
    }
  }
}
