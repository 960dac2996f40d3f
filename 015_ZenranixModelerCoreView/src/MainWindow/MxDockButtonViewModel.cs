/*
 * Bindable description of one dock button: its icon, tooltip, command and visibility. Each setter
 * goes through SetField so bound views update. MxDockViewModel collects these from button
 * providers into its ButtonViewModels list.
 */
using Eto.Drawing;
using Zenranix.Modeler.Controls.ViewModels;
using System.Windows.Input;


namespace Zenranix.Modeler.Core.View.MainWindow
{
    public class MxDockButtonViewModel : ViewModel
    {
        public Image Icon
        {
            get { return this.icon; }
            set { this.SetField(ref this.icon, value); }
        }

        public string ToolTip
        {
            get { return this.toolTip; }
            set { this.SetField(ref this.toolTip, value); }
        }

        public ICommand Command
        {
            get { return this.command; }
            set { this.SetField(ref this.command, value); }
        }

        public bool IsVisible
        {
            get { return this.isVisible; }
            set { this.SetField(ref this.isVisible, value); }
        }

        private Image icon;
        private string toolTip;
        private ICommand command;
        private bool isVisible;
    }
}
