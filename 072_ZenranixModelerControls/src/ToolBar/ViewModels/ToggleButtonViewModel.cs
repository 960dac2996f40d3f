/*
 * Makes a button view model whose own command flips Checked, so it needs no outside command, and
 * whose Checked can follow an outside binding.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.ToolBar.ViewModels
{
    public class ToggleButtonViewModel : ButtonViewModel
    {
        private bool @checked;

        public bool Checked
        {
            get => @checked;
            set => SetField(ref @checked, value);
        }

        public ToggleButtonHighlightType ToggleButtonHighlightType { get; }

        public ToggleButtonViewModel(Image icon, LocalizableString? label, LocalizableString? toolTip, bool @checked, ToggleButtonHighlightType toggleButtonHighlightType = ToggleButtonHighlightType.Default) : base(icon, label, toolTip)
        {
            // Assigning the command also raises Enabled, which stayed false while the base
            // constructor left the command null.
            Command = new Command((s, e) => Checked = !Checked);
            Checked = @checked;
            ToggleButtonHighlightType = toggleButtonHighlightType;
        }

        /// <summary>
        /// Checked follows the bound value from now on: it takes the value now and again at every change of it.
        /// </summary>
        public void BindChecked(DirectBinding<bool> binding)
        {
            Checked = binding.DataValue;
            // This is one-way: the binding updates Checked, but toggling Checked never writes back
            // to the binding.
            binding.DataValueChanged += (sender, e) => Checked = binding.DataValue;
        }
    }
}
