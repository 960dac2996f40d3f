/*
 * Declares a page nanoflow call, typed by nanoflow and nanoflow parameter mapping, with a settable
 * nanoflow identifier and a method that returns its flow settings configuration.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;

namespace Zenranix.Modeler.WebUI.Forms.NanoflowSettings {
    public interface IHasNanoflowSettings : IPageFlowCall<Nanoflow, NanoflowParameterMapping> {
        NanoflowIdentifier NanoflowId { get; set; }
        FlowSettingsConfig GetConfig();
    }
}
