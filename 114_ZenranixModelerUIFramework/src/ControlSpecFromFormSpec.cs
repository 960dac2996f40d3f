/*
 * Adapts a form spec so it can be embedded as a control spec. Control collection, toolbar
 * controls, label placement and margin are all forwarded to the wrapped form spec.
 */
using Zenranix.Modeler.Controls.ToolBar;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Helper class which allows us to use an IFormSpec as a control. E.g. for a propertiesControl.
    /// </summary>
    internal class ControlSpecFromFormSpec: IUIFrameworkControlSpec
    {
        public ControlSpecFromFormSpec(IFormSpec formSpec, IUIFrameworkForm uiFrameworkForm)
        {
            this.formSpec = formSpec;
            this.uiFrameworkForm = uiFrameworkForm;
        }

        /// <inheritdoc />
        public void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            // The control argument is not used. The form spec is given the form captured at
            // construction instead, so the controls it collects are tied to that form.
            formSpec.CollectControls(grp, uiFrameworkForm);
        }

        public void CollectToolBarControls(IToolBar toolBar)
        {
            formSpec.CollectToolBarControls(toolBar);
        }

        public bool LabelsAboveEditControls => formSpec.LabelsAboveEditControls;
        
        public int ControlMargin => formSpec.ControlMargin;

        private readonly IFormSpec formSpec;
        private readonly IUIFrameworkForm uiFrameworkForm;
    }
}
