using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutGrids;

namespace Zenranix.Modeler.WebUI.Util
{
    /// <summary>
    /// What the page editor asks of the app's theme (written from its caller, LayoutGridView).
    /// </summary>
    public static class AtlasUtil
    {
        /// <summary>
        /// True when the theme lays out the rows of layout grids with flex on the row's platform, so the editor shows
        /// their columns as flex lines (ColumnGroupViewHelper).
        /// </summary>
        public static bool CanUseFlexLayouts(LayoutGridRow row)
        {
            return ServiceLocator.ObsoleteResolve<IThemeSettingsManager>().HasFlexLayout(row.GetPlatform());
        }
    }
}
