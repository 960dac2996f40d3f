using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.ActionButtons;

namespace Zenranix.Modeler.WebUI.Forms.MicroflowSettingss
{
    /// <summary>
    /// What a place that calls a microflow or nanoflow (a button, a data source, an event) offers:
    /// the property it is shown under, the return type it needs, and which call options apply.
    /// </summary>
    public class FlowSettingsConfig
    {
        public FlowSettingsConfig(LocalizableString propertyName)
        {
            PropertyName = propertyName;
            ReturnType = DataType.Unknown;
        }

        public LocalizableString PropertyName { get; }

        /// <summary>
        /// The type the flow must return; Unknown when any type will do.
        /// </summary>
        public DataType ReturnType { get; set; }

        /// <summary>
        /// The error shown when no flow is selected; null when a flow is optional.
        /// </summary>
        public string RequiredMessage { get; set; }

        public bool SupportsConfirmation { get; set; }
        public bool SupportsProgress { get; set; }
        public bool SupportsAsynchronous { get; set; }
        public bool SupportsValidation { get; set; }
        public bool SupportsAbortOnValidationErrors { get; set; }

        /// <summary>
        /// The grid button that calls the flow; null when the flow is not called from a grid's
        /// action button.
        /// </summary>
        public GridActionButton GridActionButton { get; set; }
    }
}
