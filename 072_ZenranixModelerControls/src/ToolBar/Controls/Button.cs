/*
 * Shows a ButtonViewModel as a toolbar button. The constructor sets the view model as DataContext,
 * applies the toolbar button style and binds state, command, text and image to it. It then pushes
 * the current values into the control. The tooltip binding waits until the first Load, when
 * WrappedTooltip can reach a Panel parent.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Controls.UIAutomation;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.ToolBar.Controls
{
    // Forms means Eto.Forms here, not the namespace Zenranix.Modeler.Controls.Forms.
    using Forms = Eto.Forms;

    public class Button : Forms.Button
    {
        public Button(ButtonViewModel viewModel)
        {
            DataContext = viewModel;
            Style = ToolBarStyling.TOOLBAR_BUTTON_STYLE;
            BindCommonProperties();
            BindButtonProperties();
            this.BindDataContextAutomationId();
            // Copies the view model's values into the control now instead of waiting for change
            // notifications.
            this.UpdateBindings(BindingUpdateMode.Destination);
        }

        private void BindCommonProperties()
        {
            this.BindDataContext<Button, ToolBarItemViewModel, bool>(c => c.Enabled, vm => vm.Enabled);
            this.BindDataContext<Button, ToolBarItemViewModel, bool>(c => c.Visible, vm => vm.Visible);
        }

        private void BindButtonProperties()
        {
            this.BindDataContext<Button, ButtonViewModel, ICommand>(b => b.Command, vm => vm.Command);
            this.BindDataContext<Button, ButtonViewModel, object>(b => b.CommandParameter, vm => vm.CommandParameter);
            // The label becomes plain text through its string conversion, and the back conversion
            // only returns null.
            this.BindDataContext(b => b.Text, (ButtonViewModel vm) => vm.Label,
                localizableString => (string) localizableString, _ => null);
            this.BindDataContext<Button, ButtonViewModel, Image>(b => b.Image, vm => vm.Icon);
            Load += OnButtonLoaded;
        }

        private void OnButtonLoaded(object sender, EventArgs e) // otherwise buttons' tooltips are empty
        {
            // Unsubscribing first means a reloaded button never adds a second tooltip binding.
            Load -= OnButtonLoaded;
            this.BindDataContext(b => b.WrappedTooltip, (ButtonViewModel vm) => vm.ToolTip,
                localizableString => (string) localizableString, _ => default);
        }

        public string WrappedTooltip // needed because when the button is disabled, the tooltip is not displayed, but setting the tooltip to the panel does display it
        {
            get => Parent is Panel panel ? panel.ToolTip : ToolTip;
            set
            {
                // The tooltip goes on the parent panel as well as on the button, and the getter
                // reads the panel's copy when there is a panel.
                if (Parent is Panel panel)
                    panel.ToolTip = value;
                ToolTip = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Command = null;
            }
            base.Dispose(disposing);
        }
    }
}
