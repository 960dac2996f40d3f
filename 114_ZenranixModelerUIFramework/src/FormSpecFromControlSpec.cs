/*
 * Wraps a control spec as a dialog form spec under the given title. Only control collection is
 * forwarded to the control spec. Buttons, sizing and hooks all come from the DefaultFormSpec
 * defaults.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    public class FormSpecFromControlSpec: DefaultFormSpec
    {
        private readonly IUIFrameworkControlSpec controlSpec;

        public FormSpecFromControlSpec(IUIFrameworkControlSpec controlSpec, LocalizableString title)
        {
            this.controlSpec = controlSpec;
            Title = title;
        }

        /// <inheritdoc />
        public override string Title { get; }

        /// <inheritdoc />
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            controlSpec.CollectControls(grp, uiForm);
        }

    }
}
