using System.Text.RegularExpressions;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;

namespace Zenranix.Modeler.WebUI.Forms.Exporter
{
  /// <summary>
  /// The names and values the page export shares with the widgets and the deployment: the file a
  /// page is written to, the path of an image in the web folder, an XPath constraint on one line.
  /// </summary>
  public static class FormExporter
  {
    /// <summary>
    /// The file name of a page or layout within its module's folder of the pages directory, e.g. "Customer_Edit.page.xml".
    /// </summary>
    public static string GetFileName(FormBase form)
    {
      return form.Name + ".page.xml";
    }

    /// <summary>
    /// The path of an image relative to the web folder of the deployment ("img/" and its file name);
    /// null when there is no image.
    /// </summary>
    public static string GetRelativeImagePath(MxImage image)
    {
      return image == null ? null : "img/" + image.FileName;
    }

    /// <summary>
    /// Puts a (multi-line) constraint on one line: each line break becomes a space and the ends are trimmed.
    /// </summary>
    public static string TrimAndRemoveNewLines(this string text)
    {
      return text == null ? null : Regex.Replace(text, @"\r\n|\r|\n", " ").Trim();
    }
  }
}
