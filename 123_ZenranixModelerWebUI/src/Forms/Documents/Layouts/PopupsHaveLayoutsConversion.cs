/*
 * Turns on UseMainPlaceholderForPopups for each layout that project.GetDocuments returns and
 * leaves the other layout settings unchanged. The static Skip flag can be set from outside but
 * read only inside the class; when it is true, Convert returns without changing anything, for
 * every instance.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Layouts
{
  /// <summary>
  /// This conversion makes all layouts use their main placeholder for popups.
  /// </summary>
  internal class PopupsHaveLayoutsConversion : OneTimeConversionBase
  {
    #region IOneTimeConversion Members

    public override string Name
    {
      get { return "PopupsHaveLayoutsConversion"; }
    }

    public override void Convert(IProject project)
    {
      if (Skip)
        return;

      foreach (Layout layout in project.GetDocuments<Layout>(false, true))
        layout.UseMainPlaceholderForPopups = true;
    }

    #endregion

    public static bool Skip
    {
      private get;
      set;
    }
  }
}
