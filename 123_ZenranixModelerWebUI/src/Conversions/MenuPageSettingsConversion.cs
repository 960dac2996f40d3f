/*
 * Sets the legacy location to Content on the page settings of every menu item action that opens a
 * page built on a legacy layout. It walks all menu items in the project and keeps only open-page
 * actions. It then filters their page settings by the layout type of each page's layout call.
 */
using System.Linq;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;

namespace Zenranix.Modeler.WebUI.Conversions
{
    class MenuPageSettingsConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "MenuPageSettingsConversion"; }
        }


        public override void Convert(IProject project)
        {
            project.GetAllStorageObjects<Menus.MenuItem>()
                                      .Select(item => item.Action)
                                      .OfType<OpenPageClientAction>()
                                      .Select(action => action.PageSettings)
                                      .Where(ps =>
                                      {
                                          // Settings without a page, or whose layout call has no
                                          // layout, are skipped. A page on a non-legacy layout
                                          // also keeps its location.
                                          var page = ps.Page;
                                          return page != null && page.LayoutCall.Layout?.LayoutType == Forms.Documents.Layouts.LayoutType.Legacy;
                                      })
                                      .ForEach(ps => ps.LegacyLocation = FormLocation.Content);
        }
    }
}
