/*
 * Shows a property of type T as an Eto CheckBox. CreateInnerControl builds the box, and
 * UpdateInnerControl copies the current value, caption and editability onto it and moves the
 * CheckedChanged subscription to the current spec. A user toggle goes through the subclass's
 * SetCheckBoxValue and then asks the owning properties control to rebuild. That owning control is
 * remembered from whichever of create or update ran last, so one of them must run before
 * OnCheckedChanged.
 */
using Eto.Forms;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.UIFramework
{
    public abstract class CheckBoxSpec<T> : FluentPropertySpec<T, CheckBoxSpec<T>>
    {
        private IUIFrameworkControlInner uiFrameworkControlInner;

        protected abstract void SetCheckBoxValue(CheckBox checkBox);

        protected CheckBoxSpec(LocalizableString name) : base(name)
        {
        }

        internal override Control CreateInnerControl(IUIFrameworkControlInner propertiesControl)
        {
            uiFrameworkControlInner = propertiesControl;
            return new CheckBox
            {
                Height = 24,
                ThreeState = typeof(T) == typeof(bool?)
            };
        }

        internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl, FormElement oldElement)
        {
            uiFrameworkControlInner = propertiesControl;
            var checkBox = (CheckBox) innerControl;

            // The same control can be reused from an earlier spec, so that spec's handler is
            // removed and only this spec reacts to toggles.
            var oldCheckBoxSpec = oldElement as CheckBoxSpec<T>;
            if (oldCheckBoxSpec != null)
            {
                checkBox.CheckedChanged -= oldCheckBoxSpec.OnCheckedChanged;
            }
            // Going through object means that a T other than bool or bool? yields null here.
            var currentBoolValue = (object) GetValue() as bool?;
            if (checkBox.Checked != currentBoolValue)
            {
                checkBox.Checked = currentBoolValue;
            }
            if (checkBox.Text != Name.LocalizedValue)
            {
                checkBox.Text = (string)Name;
            }
            if (checkBox.Enabled != IsEditable)
            {
                checkBox.Enabled = IsEditable;
            }
            checkBox.CheckedChanged += OnCheckedChanged;
        }

        protected override PropertyKind Kind => PropertyKind.Other;

        protected override void DisposeInnerFormElement(Control innerControl)
        {
            ((CheckBox) innerControl).CheckedChanged -= OnCheckedChanged;
            base.DisposeInnerFormElement(innerControl);
        }

        private void OnCheckedChanged(object sender, System.EventArgs e)
        {
            var checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }

            SetCheckBoxValue(checkBox);

            uiFrameworkControlInner.RebuildContents();
        }
    }
}
