/*
 * Demo dialog for the SearchBar control. A view model holds the search text, the placeholder text
 * and three toggles. The dialog binds the search bar and a settings table two-way to that view
 * model. Toggle changes are pushed into the MenuViewModel and ButtonViewModel that the search bar
 * returns when its menu and button are added. The search bar is built before the settings, so
 * those view models are set before any toggle can change.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Search
{
    internal class SearchBarDemoDialogViewModel : ViewModel
    {
        private string searchText;
        private string placeholderText;
        private bool disableButton;
        private bool hideButton;
        /// <summary>
        /// This starts as true so that MenuItems returns the list when the menu is first added to
        /// the search bar.
        /// </summary>
        private bool showMenu = true;
        private readonly IList<MenuItemModel> menuItems;

        public string SearchText
        {
            get => searchText;
            set => SetField(ref searchText, value);
        }

        public string PlaceholderText
        {
            get => placeholderText;
            set => SetField(ref placeholderText, value);
        }

        public bool ShowMenu
        {
            get => showMenu;
            set
            {
                // The menu is updated only when SetField reports a change. MenuItems then gives
                // the list when shown and null when hidden.
                if (SetField(ref showMenu, value))
                {
                    // This needs MenuViewModel to be set, which CreateSearchBar does when it adds
                    // the menu.
                    MenuViewModel.MenuItems = MenuItems;
                }
            }
        }

        public bool DisableButton
        {
            get => disableButton;
            set
            {
                if (SetField(ref disableButton, value))
                {
                    // The button is disabled when the check box is ticked, so the stored value is
                    // inverted.
                    ButtonViewModel.Enabled = !disableButton;
                }
            }
        }

        public bool HideButton
        {
            get => hideButton;
            set
            {
                if (SetField(ref hideButton, value))
                {
                    ButtonViewModel.Visible = !hideButton;
                }
            }
        }

        /// <summary>
        /// Null stands for no menu items while ShowMenu is false.
        /// </summary>
        public IList<MenuItemModel> MenuItems => ShowMenu ? menuItems : null;

        public MenuViewModel MenuViewModel { get; set; }

        public ButtonViewModel ButtonViewModel { get; set; }

        public SearchBarDemoDialogViewModel()
        {
            // These actions clear the texts through the properties. The two-way bindings then
            // carry the empty values to the search bar and the settings boxes.
            menuItems = new List<MenuItemModel>
            {
                new ActionMenuItemModel("Clean SearchBar Text", CleanSearchBarText),
                new ActionMenuItemModel("Clean SearchBar Placeholder Text", CleanPlaceHolderText)
            };
        }

        private void CleanSearchBarText()
        {
            SearchText = string.Empty;
        }

        private void CleanPlaceHolderText()
        {
            PlaceholderText = string.Empty;
        }
    }

    public class SearchBarDemoDialog : DialogBase
    {
        private const int MARGIN = 6;

        private readonly IDialogs dialogs;
        private readonly SearchBarDemoDialogViewModel searchBarDemoDialogViewModel;

        public override bool CanBeOwner => true;

        public override bool SendAnalyticsEventOnOpen => false;

        public SearchBarDemoDialog(IDialogs dialogs)
        {
            this.dialogs = dialogs;

            Title = "SearchBar Demo";
            
            BackgroundColor = Colors.White;
            
            // The placeholder is set before DataContext is assigned, so the bindings read it when
            // they attach.
            searchBarDemoDialogViewModel = new SearchBarDemoDialogViewModel
            {
                PlaceholderText = "Enter to search"
            };
            DataContext = searchBarDemoDialogViewModel;

            CreateContent();
        }

        private void CreateContent()
        {
            var mainLayout = new StackLayout
            {
                Padding = new Padding(MARGIN),
                Spacing = MARGIN,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Width = 500
            };

            CreateSearchBar(mainLayout);
            CreateSettings(mainLayout);
            CreateCloseButton(mainLayout);

            Content = mainLayout;
        }

        private void CreateSearchBar(StackLayout mainLayout)
        {
            var searchBar = new SearchBar();

            // ShowMenu is still true here, so the menu starts with both items.
            searchBarDemoDialogViewModel.MenuViewModel = searchBar.AddMenu(searchBarDemoDialogViewModel.MenuItems, "SearchBar Menu");

            var searchButtonCommand = new Command((s, e) => { dialogs.Info("SearchBar button clicked."); });
            searchBarDemoDialogViewModel.ButtonViewModel = searchBar.AddButton(EtoIcons.Action, searchButtonCommand, null, "SearchBar Button");

            // Two-way binding: typing updates SearchText, and the menu actions clearing SearchText
            // update the bar.
            searchBar.SearchTextBinding.BindDataContext((SearchBarDemoDialogViewModel vm) => vm.SearchText, DualBindingMode.TwoWay);
            searchBar.PlaceholderTextBinding.BindDataContext((SearchBarDemoDialogViewModel vm) => vm.PlaceholderText, DualBindingMode.TwoWay);

            mainLayout.Items.Add(searchBar);
        }

        private static void CreateSettings(StackLayout mainLayout)
        {
            var settingsGroupBox = new GroupBox
            {
                Text = "Settings"
            };
            // With expand set to false, the settings group keeps its natural height instead of
            // taking spare space.
            mainLayout.Items.Add(new StackLayoutItem(settingsGroupBox, expand: false));

            // Two columns and five rows: labels go in column 0 and editors in column 1, one row
            // per setting.
            var settingsContent = new TableLayout(2, 5)
            {
                Padding = new Padding(MARGIN),
                Spacing = new Size(MARGIN, MARGIN)
            };
            settingsGroupBox.Content = settingsContent;

            settingsContent.Add("Placeholder text", 0, 0);
            var placeholderText = new TextBox();
            placeholderText.TextBinding.BindDataContext((SearchBarDemoDialogViewModel vm) => vm.PlaceholderText, DualBindingMode.TwoWay);
            settingsContent.Add(placeholderText, 1, 0);

            settingsContent.Add("Search text", 0, 1);
            // This box is read-only, so it only mirrors what is typed into the search bar.
            var searchText = new TextBox { ReadOnly = true };
            searchText.TextBinding.BindDataContext((SearchBarDemoDialogViewModel vm) => vm.SearchText, DualBindingMode.TwoWay);
            settingsContent.Add(searchText, 1, 1);

            settingsContent.Add("Show menu", 0, 2);
            var showMenuCheckBox = new CheckBox();
            showMenuCheckBox.CheckedBinding.BindDataContext((SearchBarDemoDialogViewModel vm) => vm.ShowMenu, DualBindingMode.TwoWay);
            settingsContent.Add(showMenuCheckBox, 1, 2);

            settingsContent.Add("Disable button", 0, 3);
            var disableButtonCheckBox = new CheckBox();
            disableButtonCheckBox.CheckedBinding.BindDataContext((SearchBarDemoDialogViewModel vm) => vm.DisableButton, DualBindingMode.TwoWay);
            settingsContent.Add(disableButtonCheckBox, 1, 3);

            settingsContent.Add("Hide button", 0, 4);
            var hideButtonCheckBox = new CheckBox();
            hideButtonCheckBox.CheckedBinding.BindDataContext((SearchBarDemoDialogViewModel vm) => vm.HideButton, DualBindingMode.TwoWay);
            settingsContent.Add(hideButtonCheckBox, 1, 4);
        }

        private void CreateCloseButton(StackLayout mainLayout)
        {
            var closeButton = new Button
            {
                Text = "Close",
                Command = new Command((s, e) => Close())
            };
            // The close button is right-aligned and not expanded, so it sits at the bottom right
            // at its natural size.
            mainLayout.Items.Add(new StackLayoutItem(closeButton, HorizontalAlignment.Right, false));
        }
    }
}
