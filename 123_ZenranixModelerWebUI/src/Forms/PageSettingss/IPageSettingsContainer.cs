/*
 * Declares a document object that maps page settings to a configuration.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.PageSettingss {
    public interface IPageSettingsContainer
        : IDocumentObject {
            PageSettingsConfig GetPageSettingsConfig(PageSettings settings);
        }
}
