/*
 * ThemeModuleConversion uses the returned page template type to pick its theme package.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    interface IThemeSettingsParser
    {
        PageTemplatesType DeterminePageTemplateType(IProject project);
    }
}
