/*
 * Navigation toolbar that turns home, back, forward, search and privacy combobox input into events
 * for its host, and lets the host set back and forward enablement and the privacy selection. The
 * search box shows the placeholder Search when empty, and also when it loses focus holding text
 * that was never searched. committed holds the last searched text, so that text survives losing
 * focus. Each combobox item is an ItemWrapper whose Value is read back when SearchClicked or
 * ComboboxClicked is raised.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.AppStoreConnector;

namespace Zenranix.Modeler.AppStore.Windows
{
	/// <summary>
	/// Interaction logic for NavBarControl.xaml
	/// </summary>
	public partial class NavBarControl
	{
		public event Action HomeClicked;
		public event Action BackClicked;
		public event Action ForwardClicked;
		public event Action<PrivacyType> ComboboxClicked;
		public event Action<string, PrivacyType> SearchClicked;

        /// <summary>
        /// Last text actually sent with SearchClicked; starts empty.
        /// </summary>
        private string committed = "";

        public NavBarControl()
		{
			InitializeComponent();

			cmbPrivacyType.Items.Add(new ItemWrapper<PrivacyType>(PrivacyType.Public, EnumUtil.GetCaption));
            cmbPrivacyType.Items.Add(new ItemWrapper<PrivacyType>(PrivacyType.Private, EnumUtil.GetCaption));
			cmbPrivacyType.Items.Add(new ItemWrapper<PrivacyType>(PrivacyType.Corporate, EnumUtil.GetCaption));

			// Index 0 is Public, matching the manager's default before any page exists.
			cmbPrivacyType.SelectedIndex = 0;
			txtSearch.Text = "Search";
		}

        public void UpdateToolbar(bool backEnabled, bool forwardEnabled, PrivacyType privacyType, bool updatePrivacyType, bool privacyTypeEnabled)
        {
            imgBack.IsEnabled = backEnabled;
            imgForward.IsEnabled = forwardEnabled;
            UpdatePrivacyCombobox(privacyType, updatePrivacyType, privacyTypeEnabled);
        }

		public void UpdatePrivacyCombobox(PrivacyType privacyType, bool updatePrivacyType, bool privacyTypeEnabled)
        {
            cmbPrivacyType.IsEnabled = privacyTypeEnabled;
            // With updatePrivacyType false only the enabled flag changes. EnterState passes false
            // so the selector keeps its value, while back and forward pass true so it returns to
            // the restored page's type.
            if (updatePrivacyType && ((ItemWrapper<PrivacyType>)cmbPrivacyType.SelectedValue).Value != privacyType)
            {
                // The item is found by comparing wrapper Values, since each of the three added
                // privacy types has one wrapper.
                cmbPrivacyType.SelectedValue = cmbPrivacyType.Items.Cast<ItemWrapper<PrivacyType>>().FirstOrDefault(i => i.Value == privacyType);
            }
        }

        private void TxtSearch_OnGotFocus(object sender, RoutedEventArgs e)
        {
            txtSearch.SelectAll();
        }

        private void RaiseSearchClicked()
		{
			// Selecting all lets the next typing replace the whole search text.
			txtSearch.SelectAll();
			// An empty box or no subscriber skips the search, and committed is left unchanged.
			if (SearchClicked != null && !string.IsNullOrEmpty(txtSearch.Text))
            {
	            committed = txtSearch.Text;
                SearchClicked(txtSearch.Text, ((ItemWrapper<PrivacyType>)cmbPrivacyType.SelectedValue).Value);
            }
		}

		private void RaiseComboboxClicked()
		{
			txtSearch.SelectAll();
			if (ComboboxClicked != null)
            {
                ComboboxClicked(((ItemWrapper<PrivacyType>)cmbPrivacyType.SelectedValue).Value);
            }
		}

		private void imgHome_MouseDown(object sender, RoutedEventArgs routedEventArgs)
		{
			if (HomeClicked != null)
            {
                HomeClicked();
            }
            // Marking the event handled stops it routing further up the visual tree.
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
			// Only Return triggers a search; other keys reach the text box normally.
			if (e.Key == Key.Return)
			{
				RaiseSearchClicked();
				e.Handled = true;
			}
		}

		private void CmbPrivacyType_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			RaiseComboboxClicked();
			e.Handled = true;
		}

		private void TxtSearch_OnLostFocus(object sender, RoutedEventArgs e)
		{
			// Example: search for maps with Return and it stays after focus leaves; type map2
			// without Return and the box resets to Search. The empty check matters because
			// committed starts empty and would otherwise match an empty box.
			if (txtSearch.Text == "" || txtSearch.Text != committed)
            {
                // Restore default string
                txtSearch.Text = "Search";
            }
		}

        private void TxtSearch_OnGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // The literal text Search is treated as the placeholder, even when it was the
            // committed search.
            if (txtSearch.Text == "Search")
            {
                // Remove default string
                txtSearch.Text = "";
            }
        }
    }
}
