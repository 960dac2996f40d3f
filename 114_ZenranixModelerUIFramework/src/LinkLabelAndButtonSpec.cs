/*
 * Describes a form row that shows a string property as a clickable link next to a button, and each
 * of the two has its own callback. CreateInnerControl builds the WinForms pair once, hosts it in
 * Eto, and wires click handlers. Each handler runs the action stored in the clicked control's Tag
 * and then rebuilds the form. UpdateInnerControl receives that host and copies this spec's
 * callbacks, text, caption and enabled state onto the controls.
 */
using System;
using System.Windows.Forms;

namespace Zenranix.Modeler.UIFramework
{
    public class LinkLabelAndButtonSpec : FluentPropertySpec<string, LinkLabelAndButtonSpec>
    {
        public LinkLabelAndButtonSpec(string name, Action onClick, string buttonCaption, Action buttonAction, bool isButtonEnabled = true) : base(name)
        {
            this.onClick = onClick;
            this.buttonCaption = buttonCaption;
            this.buttonAction = buttonAction;
            this.isButtonEnabled = isButtonEnabled;
        }
        protected override Properties.PropertyKind Kind => Properties.PropertyKind.Normal;

        protected override bool InnerEquals(PropertySpec<string> otherPropertySpec)
        {
            // Besides the type, only the button's enabled state is compared. The callbacks,
            // caption and value are not part of this check.
            return otherPropertySpec is LinkLabelAndButtonSpec other && other.isButtonEnabled == isButtonEnabled;
        }

        // The WinForms link label and button are hosted in the Eto form as a native control.
        internal override Eto.Forms.Control CreateInnerControl(IUIFrameworkControlInner uiFrameworkControl)
        {
            var control = new LinkLabelAndButtonControl();
            // The handlers read the action from Tag when the click happens, so a later
            // UpdateInnerControl from another spec changes what runs without rewiring events.
            control.LinkLabel.LinkClicked += (sender, args) =>
            {
                ((Action)control.LinkLabel.Tag)?.Invoke();
                // The rebuild comes after the action, so the form shows any state the action
                // changed.
                uiFrameworkControl.RebuildContents();
            };
            control.Button.Click += (s, e) =>
            {
                ((Action)control.Button.Tag)?.Invoke();
                uiFrameworkControl.RebuildContents();
            };
            // Tag keeps the WinForms control, so UpdateInnerControl can cast back to it from the
            // Eto host.
            return new Eto.Forms.NativeControlHost(control) { Tag = control };
        }
        internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Eto.Forms.Control innerControl, FormElement oldElement)
        {
            var control = (LinkLabelAndButtonControl)innerControl.Tag;
            var label = control.LinkLabel;
            label.Tag = onClick;
            var value = GetValue();
            // Text, caption and enabled state are written only when they differ from the current
            // values.
            if (label.Text != value)
            {
                label.Text = value;
            }
            var button = control.Button;
            button.Tag = buttonAction;
            if (button.Text != buttonCaption)
            {
                button.Text = buttonCaption;
            }
            if (button.Enabled != isButtonEnabled)
            {
                button.Enabled = isButtonEnabled;
            }
        }
        private readonly Action onClick;
        private readonly Action buttonAction;
        private readonly string buttonCaption;
        private readonly bool isButtonEnabled;
    }
}
