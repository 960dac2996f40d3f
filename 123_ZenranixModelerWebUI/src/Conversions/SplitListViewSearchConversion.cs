/*
 * Copies each list-view XPath source's old search paths into its Search object with one
 * AddSearchPath call per path. A second pass then runs FixIDs on every such source after all the
 * copying is finished.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Conversions
{
  class SplitListViewSearchConversion : OneTimeConversionBase
  {
    public override string Name => nameof(SplitListViewSearchConversion);

    public override void Convert(IProject project)
    {
      project.GetAllStorageObjects<ListViewXPathSource>().ForEach(xPathSource =>
      {
        xPathSource.OldSearchPaths.ForEach(xPathSource.Search.AddSearchPath);
      });

      project.GetAllStorageObjects<ListViewXPathSource>().ForEach(FixIDs);
    }
  }
}
