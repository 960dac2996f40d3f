using System.Xml;

namespace Zenranix.Modeler.WebUI.Forms.Exporter
{
  /// <summary>
  /// This writer doesn't create self closing XML elements for elements without
  /// content.
  /// </summary>
  class FullEndElementXmlWriter : XmlTextWriter
  {
    public FullEndElementXmlWriter(string filename, System.Text.Encoding encoding)
      : base (filename, encoding)
    {
    }

    /// <summary>
    /// Always writes a separate end tag, so an empty element comes out as &lt;a&gt;&lt;/a&gt;
    /// instead of &lt;a /&gt;.
    /// </summary>
    public override void WriteEndElement()
    {
      WriteFullEndElement();
    }
  }
}
