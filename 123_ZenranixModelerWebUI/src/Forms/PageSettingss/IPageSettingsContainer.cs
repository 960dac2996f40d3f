using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Common.Settings;

namespace Zenranix.Modeler.WebUI.Forms.PageSettingss {
    public interface IPageSettingsContainer
        : IDocumentObject {
            /// <summary>
            /// Builds the settings configuration for the given page settings.
            /// </summary>
            PageSettingsConfig GetPageSettingsConfig(PageSettings settings);
        }
}
