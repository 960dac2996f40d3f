/*
 * Makes the design property search available as a find query. It supplies the name and description
 * shown for it and builds a FindDesignProperties for a given project, passing on the theme
 * settings manager it receives through its constructor.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;

namespace Zenranix.Modeler.WebUI.Atlas.DesignProperties
{
    [Service]
    internal class FindDesignPropertiesFactory : DefaultFindQueryFactory<FindDesignProperties>
    {
        private readonly IThemeSettingsManager themeSettingsManager;

        public FindDesignPropertiesFactory(IThemeSettingsManager themeSettingsManager)
        {
            this.themeSettingsManager = themeSettingsManager;
        }

        public override string Name => "design properties";

        public override string Info => "Searches for widgets that have the specified design properties.";

        /// <summary>
        /// Each call makes a new query object, so selections made in one search do not carry over
        /// to another.
        /// </summary>
        public override FindDesignProperties CreateQuery(IProject project)
        {
            return new FindDesignProperties(project, themeSettingsManager);
        }
    }
}
