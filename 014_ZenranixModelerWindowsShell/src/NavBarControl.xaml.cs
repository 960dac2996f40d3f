/*
 * A navigation bar that turns clicks and key presses into events for its owner: home, back,
 * forward, privacy-filter change and search. The owner pushes state back through UpdateToolbar,
 * which greys out the back and forward icons and syncs the privacy combobox. The search box shows
 * a "Search" placeholder. The field committed records the last text actually searched, so leaving
 * the box keeps that text and resets anything else to the placeholder. Handlers for the icons and
 * the combobox mark their events handled.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WindowsShell
{
    public partial class NavBarControl : UserControl
    {
        public event Action HomeClicked;
        public event Action BackClicked;
        public event Action ForwardClicked;
        public event Action<PrivacyType> ComboboxClicked;
        public event Action<string, PrivacyType> SearchClicked;
        /// <summary>
        /// Last text passed to SearchClicked, compared on lost focus to decide whether to show the
        /// placeholder again.
        /// </summary>
        private string committed = "";

        public NavBarControl()
        {
            InitializeComponent();

            // Initialize combobox
            cmbPrivacyType.Items.Add(new ItemWrapper(PrivacyType.All, EnumUtil.GetCaption));
            // Items wrap PrivacyType values with captions, and index 0 makes All the initial
            // filter.
            cmbPrivacyType.Items.Add(new ItemWrapper(PrivacyType.Company, EnumUtil.GetCaption));
            cmbPrivacyType.Items.Add(new ItemWrapper(PrivacyType.Public, EnumUtil.GetCaption));
            cmbPrivacyType.SelectedIndex = 0;

            // Initial text
            txtSearch.Text = "Search";
        }

        public void UpdateToolbar(bool backEnabled, bool forwardEnabled, PrivacyType privacyType, bool updatePrivacyType, bool privacyTypeEnabled)
        {
            // White marks an available step and DimGray an unavailable one, for example back
            // enabled with forward disabled at the end of the history.
            imgBack.Foreground = new SolidColorBrush(backEnabled ? WpfColorUtil.White : WpfColorUtil.DimGray);
            imgForward.Foreground = new SolidColorBrush(forwardEnabled ? WpfColorUtil.White : WpfColorUtil.DimGray);

            UpdatePrivacyCombobox(privacyType, updatePrivacyType, privacyTypeEnabled);
        }

        public void UpdatePrivacyCombobox(PrivacyType privacyType, bool updatePrivacyType, bool privacyTypeEnabled)
        {
            cmbPrivacyType.IsEnabled = privacyTypeEnabled;
            // Lets callers change only the enabled state without touching the current selection.
            if (updatePrivacyType)
            {
                // Selection is replaced only when it differs, so pushing the already selected type
                // changes nothing.
                if ((PrivacyType) ((ItemWrapper) cmbPrivacyType.SelectedValue).Value != privacyType)
                {
                    cmbPrivacyType.SelectedValue = cmbPrivacyType.Items.Cast<ItemWrapper>().FirstOrDefault(i => (PrivacyType)i.Value == privacyType);
                }
            }
        }

        private void TxtSearch_OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Selects all the text on focus, so typing replaces the previous query.
            txtSearch.SelectAll();
        }

        private void RaiseSearchClicked()
        {
            txtSearch.SelectAll();
            // Needs a subscriber and non-empty text. The query and the combobox's current privacy
            // type go out together.
            if (SearchClicked != null && !String.IsNullOrEmpty(txtSearch.Text))
            {
                // Recorded before raising, so the searched text survives the box losing focus.
                committed = txtSearch.Text;
                SearchClicked(txtSearch.Text, (PrivacyType)((ItemWrapper)cmbPrivacyType.SelectedValue).Value);
            }
        }

        private void RaiseComboboxClicked()
        {
            // Selects all the search text again, so the query is easy to replace after the filter
            // changes.
            txtSearch.SelectAll();
            if (ComboboxClicked != null)
            {
                ComboboxClicked((PrivacyType)((ItemWrapper)cmbPrivacyType.SelectedValue).Value);
            }
        }

        private void imgHome_MouseDown(object sender, RoutedEventArgs routedEventArgs)
        {
            if (HomeClicked != null)
            {
                HomeClicked();
            }
            routedEventArgs.Handled = true;
        }

        private void imgBack_MouseDown(object sender, RoutedEventArgs routedEventArgs)
        {
            if (BackClicked != null)
            {
                BackClicked();
            }
            routedEventArgs.Handled = true;
        }

        private void imgForward_MouseDown(object sender, RoutedEventArgs routedEventArgs)
        {
            if (ForwardClicked != null)
            {
                ForwardClicked();
            }
            routedEventArgs.Handled = true;
        }

        private void imgSearch_MouseDown(object sender, MouseButtonEventArgs e)
        {
            RaiseSearchClicked();
            e.Handled = true;
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                RaiseSearchClicked();
                e.Handled = true;
            }
        }

        private void CmbPrivacyType_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RaiseComboboxClicked();
            e.Handled = true;
        }

        private void TxtSearch_OnLostFocus(object sender, RoutedEventArgs e)
        {
            // Example: after searching "cats", leaving the box keeps "cats". Typing "dogs" without
            // pressing Enter and leaving brings back "Search".
            if (txtSearch.Text == "" || txtSearch.Text != committed)
            {
                txtSearch.Text = "Search";
            }
        }      
        
        private void TxtSearch_OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Clears the placeholder when keyboard focus arrives, so the user starts typing into
            // an empty box.
            if (txtSearch.Text == "Search")
            {
                txtSearch.Text = "";
            }
        }
    }
}
