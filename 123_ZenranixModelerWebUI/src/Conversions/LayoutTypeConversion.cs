/*
 * Sets LayoutType to Legacy on each Layout document that project.GetDocuments<Layout>(false)
 * returns, overwriting any earlier value; the value is constant, so running it again changes
 * nothing further.
 */
using System;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;

namespace Zenranix.Modeler.WebUI.Conversions
{
  internal class LayoutTypeConversion : OneTimeConversionBase
  {
    public override string Name
    {
      get { return "LayoutTypeConversion"; }
    }

    #region Overrides of OneTimeConversionBase

    public override void Convert(Core.IProject project)
    {
      foreach (Layout layout in project.GetDocuments<Layout>(false))
      {
        layout.LayoutType = LayoutType.Legacy;
      }
    }

    #endregion
  }
}
