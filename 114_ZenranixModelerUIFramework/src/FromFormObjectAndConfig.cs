/*
 * Adapts a legacy IFormObject plus FormsControlConfig into a control spec for an embedded
 * framework control. Collection points the object's value-change callback at the control's
 * rebuild. It then gathers the object's controls into a new FormSpec and copies its elements into
 * the target group.
 */
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.UIFramework
{
    [OldStyle("Implement IControlSpecProvider instead of IFormObject and FormsControlConfig")]
    public class FromFormObjectAndConfig : IUIFrameworkControlSpec
    {
        private readonly IFormObject formObject;
        private readonly FormsControlConfig config;

        public FromFormObjectAndConfig(IFormObject formObject, FormsControlConfig config = null)
        {
            this.formObject = formObject;
            this.config = config ?? new FormsControlConfig();
        }

        public void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            // Assigned before collecting so value changes the form object raises rebuild this
            // control.
            this.formObject.ControlValuesChanged = new Action(control.RebuildContents);

            FormSpec formSpec = new FormSpec();
            this.formObject.CollectControls(formSpec);

            foreach (FormElement element in formSpec.GetElements(Target.Both))
            {
                grp.Elements.Add(element);
            }
        }

        public void CollectToolBarControls(Zenranix.Modeler.Controls.ToolBar.IToolBar toolBar)
        {
        }

        public bool LabelsAboveEditControls
        {
            get { return this.config.LabelsAboveEditControls; }
        }

        public int ControlMargin
        {
            get
            {
                // Each read runs the form object's CollectControls on a throwaway FormSpec only to
                // read its margin, so collection cost and any side effects recur on every access.
                FormSpec formSpec = new FormSpec();
                this.formObject.CollectControls(formSpec);
                return formSpec.ControlMargin;
            }
        }
    }
}
