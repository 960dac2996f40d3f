using Eto.Forms;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Bindable;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Core.View.MainForms;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    /// <summary>
    /// Model for the dropdown button in the main window footer that is used to open the 'Zenranix App menu'.
    /// </summary>
    public interface IAppSwitcherMenuButtonViewModel
    {
        /// <summary>
        /// Gets a value representing the element's visibility state.
        /// </summary>
        bool Visible { get; }

        /// <summary>
        /// Gets or sets a value representing whether the element's dropdown is currently opened or not.
        /// </summary>
        bool IsChecked { get; set; }

        /// <summary>
        /// The command executed when the element is clicked.
        /// </summary>
        public System.Windows.Input.ICommand ToggleAppSwitcherMenuCommand { get; }
    }
}
