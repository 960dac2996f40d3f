/*
 * Edits a boolean property with an on/off toggle. UpdateInnerControl writes the current value into
 * the toggle and moves the change handler from the old spec to this one. A change by the user goes
 * through the setter and then rebuilds the surrounding control.
 */
using Zenranix.Modeler.Controls.ToggleControl;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Eto.Forms;
using System;

namespace Zenranix.Modeler.UIFramework
{
    public class ToggleSpec : PropertySpec<bool>
    {
        private IUIFrameworkControlInner uiFrameworkControlInner;

        internal ToggleSpec(LocalizableString name) : base(name) { }

        internal override Control CreateInnerControl(IUIFrameworkControlInner propertiesControl)
        {
            return new Toggle
            {
                ID = Name,
            };
        }

        internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl,
            FormElement oldElement)
        {
            // Stored here rather than in CreateInnerControl; the change handler is only attached
            // below, so this field is set before the handler can run.
            uiFrameworkControlInner = propertiesControl;
            var toggle = (Toggle)innerControl;

            if (oldElement is ToggleSpec oldToggleSpec)
            {
                // Prevents the old spec from also writing the value into its setter.
                toggle.OnChanged -= oldToggleSpec.ToggleOnChanged;
            }

            var value = GetValue();
            // The toggle is written only when its state differs. The handler is attached only
            // after this, so this write does not raise this spec's handler.
            if (toggle.On != value)
            {
                toggle.On = value;
            }

            if (toggle.Enabled != IsEditable)
            {
                toggle.Enabled = IsEditable;
            }

            toggle.OnChanged += ToggleOnChanged;
        }

        private void ToggleOnChanged(object sender, EventArgs e)
        {
            if (sender is not Toggle toggle)
            {
                return;
            }

            // Rebuilding lets dependent elements react to the new value.
            SetValue(toggle.On);
            uiFrameworkControlInner.RebuildContents();
        }

        protected override PropertyKind Kind => PropertyKind.Toggle;

        protected override bool InnerEquals(PropertySpec<bool> other)
        {
            return other is ToggleSpec;
        }

        protected override void DisposeInnerFormElement(Control innerControl)
        {
            // The toggle is part of the control hierarchy, but it doesn't appear in the hierarchy for some reason
            // make sure it is hooked off properly, so we won't get memory leaks
            ((Toggle)innerControl).OnChanged -= ToggleOnChanged;
            base.DisposeInnerFormElement(innerControl);
        }
    }
}
