/*
 * Demo toolbar state. Flags, when changed, push enabled, visible or menu contents into child view
 * models, and actions set the icon from the checked view option or clear the search box. The child
 * view models are settable properties with no defaults here, so they must be assigned before the
 * flags or actions are used. showMenu starts true.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.RadioButtons.ViewModels;
using Zenranix.Modeler.Controls.Search.ViewModels;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Controls.Demo
{
    class ToolBarViewModel : ViewModel
    {
        public List<RadioButtons.ViewModels.RadioButtonViewModel> ViewOptions { get; } = new List<RadioButtons.ViewModels.RadioButtonViewModel>();
        public ButtonViewModel ButtonViewModel { get; set; }
        public IconViewModel IconViewModel { get; set; }
        public LabelViewModel LabelViewModel { get; set; }
        public MenuViewModel MenuViewModel { get; set; }
        public SearchBoxViewModel SearchBoxViewModel { get; set; }
        /// <summary>
        /// Builds a fresh two-item list on every read while the menu is shown and returns null when
        /// it is hidden.
        /// </summary>
        public IList<MenuItemModel> MenuItems
        {
            get { return this.showMenu ? this.CreateMenuItems().ToList() : null; }
        }

        private bool showMenu = true;
        private bool disableButton;

        public bool DisableButton
        {
            get { return this.disableButton; }
            set
            {
                // Only a change that SetField reports reaches the button, which is enabled while
                // the flag is false.
                if(this.SetField(ref this.disableButton, value))
                {
                    this.ButtonViewModel.Enabled = !this.disableButton;
                }
            }
        }

        private bool hideButton;

        public bool HideButton
        {
            get { return this.hideButton; }
            set
            {
                if(this.SetField(ref this.hideButton, value))
                {
                    this.ButtonViewModel.Visible = !this.hideButton;
                }
            }
        }

        public bool ShowMenu
        {
            get { return this.showMenu; }
            set
            {
                if(this.SetField(ref this.showMenu, value))
                {
                    // Re-reading MenuItems gives the menu either a new list or null.
                    this.MenuViewModel.MenuItems = this.MenuItems;
                }
            }
        }

        public void ViewChanged()
        {
            // Single throws unless exactly one view option is checked.
            this.IconViewModel.Icon = this.ViewOptions.Single(vm => vm.Checked).Icon;
        }

        public void UpdateMenuButtonVisibility()
        {
            // Copies enabled into visible, so a disabled menu button is also hidden.
            this.MenuViewModel.Visible = this.MenuViewModel.Enabled;
        }

        private IEnumerable<MenuItemModel> CreateMenuItems()
        {
            yield return new ActionMenuItemModel(Localizations.NotI18n("Clean SearchBox Text"), CleanSearchBarText);
            yield return new ActionMenuItemModel(Localizations.NotI18n("Clean SearchBox Placeholder Text"), CleanPlaceHolderText);
        }

        private void CleanSearchBarText()
        {
            this.SearchBoxViewModel.ClearText();
        }
        private void CleanPlaceHolderText()
        {
            this.SearchBoxViewModel.PlaceholderText = LocalizableString.Empty;
        }
    }
}
