/*
 * Declares a document object that exposes its flow settings configuration, read-only.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;

namespace Zenranix.Modeler.WebUI.Forms.MicroflowSettingss {
    public interface IMicroflowSettingsContainer : IDocumentObject {
        FlowSettingsConfig FlowSettingsConfig { get; }
    }
}
