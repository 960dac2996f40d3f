/*
 * Lays out a search box that takes the spare width beside a toolbar. Callers can add left-aligned
 * buttons and one right-aligned menu, and the box's text and placeholder are exposed as bindable
 * properties. Whenever a button's or the menu's Visible changes, each stack layout inside the
 * toolbar is shown only while at least one of its items is visible, so an empty group takes no
 * space. The menu's Visible always follows its Enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Search
{
	public class SearchBar : Panel
	{
		private readonly ToolBar.ToolBar toolBar;
		private readonly SearchBox searchBox;
		private MenuViewModel? menuViewModel;

		public SearchBar()
		{
			searchBox = new SearchBox();
			toolBar = new ToolBar.ToolBar
			{
				Padding = 0
			};

			var stackLayout = new StackLayout { Style = "SearchBarStyle" };
			stackLayout.Items.Add(new StackLayoutItem(searchBox, expand: true));
			stackLayout.Items.Add(new StackLayoutItem(toolBar, false));
			Content = stackLayout;
		}

		public MenuViewModel AddMenu(
			ICollection<MenuItemModel> menuItems,
			string? menuToolTip = null)
		{
			// A second call throws and leaves the first menu in place.
			if (menuViewModel is not null)
				throw new InvalidOperationException("The SearchBar menu can only be added once.");

			menuViewModel = toolBar.AddMenu(menuItems, EtoIcons.ThreeDotsMenu, null, menuToolTip, ToolBarItemAlignment.Right);
			Binding.AddPropertyEvent(menuViewModel, vm => vm.Enabled,
				(s, e) => UpdateMenuViewModelVisibility());
			Binding.AddPropertyEvent(menuViewModel, vm => vm.Visible,
				(s, e) => UpdateToolBarStackLayoutsVisibility());
			// The handlers fire only on later changes. So the current Enabled state is applied
			// now, and the layouts are updated afterwards even when Visible did not change.
			UpdateMenuViewModelVisibility();

			UpdateToolBarStackLayoutsVisibility();

			return menuViewModel;
		}

		private void UpdateMenuViewModelVisibility()
		{
			menuViewModel!.Visible = menuViewModel.Enabled;
		}

		public ButtonViewModel AddButton(Image icon, Action? action = null, string? label = null, string? toolTip = null)
		{
			var buttonViewModel = toolBar.AddButton(icon, action, label, toolTip, ToolBarItemAlignment.Left);
			AddButton(buttonViewModel);
			return buttonViewModel;
		}

		public ButtonViewModel AddButton(Image icon, ICommand command, string? label = null, string? toolTip = null)
		{
			var buttonViewModel = toolBar.AddButton(icon, command, label, toolTip, ToolBarItemAlignment.Left);
			AddButton(buttonViewModel);
			return buttonViewModel;
		}

		private void AddButton(ButtonViewModel buttonViewModel)
		{
			Binding.AddPropertyEvent(buttonViewModel, vm => vm.Visible,
				(s, e) => UpdateToolBarStackLayoutsVisibility());
			UpdateToolBarStackLayoutsVisibility();
		}

		private void UpdateToolBarStackLayoutsVisibility()
		{
			foreach (var child in toolBar.Items)
			{
				if (child.Control is StackLayout stackLayout)
				{
					// For example, a group whose two buttons are both hidden is hidden itself, and
					// showing either button shows the group again.
					stackLayout.Visible = stackLayout.Items.Any(item => item.Control.Visible);
				}
			}
		}

		/// <summary>
		/// Each read builds a new binding that reads and writes the search box's Text and
		/// subscribes to its TextChanged event; PlaceholderTextBinding below does the same for the
		/// placeholder.
		/// </summary>
		public BindableBinding<SearchBar, string> SearchTextBinding => new(
			this,
			searchBar => searchBar.searchBox.Text,
			(searchBar, value) => searchBar.searchBox.Text = value,
			(searchBar, handler) => searchBar.searchBox.TextChanged += handler,
			(searchBar, handler) => searchBar.searchBox.TextChanged -= handler);

		public BindableBinding<SearchBar, string> PlaceholderTextBinding => new(
			this,
			searchBar => searchBar.searchBox.PlaceholderText,
			(searchBar, value) => searchBar.searchBox.PlaceholderText = value,
			(searchBar, handler) => searchBar.searchBox.PlaceholderTextChanged += handler,
			(searchBar, handler) => searchBar.searchBox.PlaceholderTextChanged -= handler);
	}
}
