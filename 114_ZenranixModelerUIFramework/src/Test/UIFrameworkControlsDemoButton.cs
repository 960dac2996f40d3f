/*
 * Builds a button demo into a group. It adds labelled buttons covering the disabled, fixed-width,
 * indented, truncated and over-long text cases, a button whose label comes from a text box, and a
 * Settings group of three check boxes. The settings live in static fields, so every instance
 * shares them and CollectControls reads them each time it builds. UISetDemoButton and the local
 * AddButton apply the icon and the shared dropdown menu to each button.
 */
using Eto.Forms;

using Zenranix.Common.Util;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework.Validations;
using Zenranix.Modeler.Utility;

using System;
using System.Collections.Generic;

#pragma warning disable CS0618 // Type or member is obsolete

namespace Zenranix.Modeler.UIFramework.Test {
	public class UIFrameworkControlsDemoButton : IComponentTest {
		private readonly IDialogs dialogs;

		static string DemoButtonLabel { get; set; } = "Enter a custom label";

		public UIFrameworkControlsDemoButton(IDialogs dialogs) {
			this.dialogs = dialogs;
		}

		static bool addIconToButtons;
		static bool addMenuItemsToButtons = false;
		static bool showExtraMenuItem = false;

		/// <summary>
		/// Sets the Settings icon when the icon box is checked and passes null otherwise.
		/// </summary>
		internal static void UISetDemoButton(ButtonSpec button) {
			button.Icon(addIconToButtons ? EtoIcons.Settings : null);
		}

		public void CollectControls(IGroup grp) {
			var items = new List<MenuItemModel> {
				new ActionMenuItemModel("Menu item1…", () => {
					dialogs.Info("Menu item1 was clicked");
				}),
				new ActionMenuItemModel("Menu item2…", () => {
					dialogs.Info("Menu item2 was clicked");
				}),
				new ActionMenuItemModel("Menu item with an icons…", () => {
					dialogs.Info("Menu item3 was clicked");
				}, EtoIcons.Action),
				new SeparatorMenuItemModel(),
				new SubMenuItemModel("Menu with a sub-menu", new List<MenuItemModel> {
					new ActionMenuItemModel("Sub-menu item1…", () => {
						dialogs.Info("Sub-menu item1 was clicked");
					}),
					new ActionMenuItemModel("Sub-menu item2…", () => {
						dialogs.Info("Sub-menu item2 was clicked");
					})
				})
			};
			// The extra item goes into the same list every button receives, so it appears only if
			// this flag is set when the controls are built.
			if (showExtraMenuItem) {
				items.Add(
					new ActionMenuItemModel("Extra menu item…", () => {
						dialogs.Info("Extra menu item was clicked");
					})
				);
			}

			int count = 1;
			// Each call takes the next number from count, starting at 1, for the default caption,
			// the click message and the automation ID 'Button{n}'. A caller-given text replaces
			// only the caption, so the long-text button, the fourth call, still reports 'Button 4
			// was clicked'.
			ButtonSpec AddButton(string text = "") {
				var index = count++;
				ButtonSpec btn = grp
					.AddButton(
						string.IsNullOrEmpty(text) ? $"Button {index}" : text, 
						delegate {
							dialogs.Info($"Button {index} was clicked");
						})
					.AutomationId($"Button{index}");
				UISetDemoButton(btn);
				if (addMenuItemsToButtons) {
					btn.WithMenuItems(items);
				}
				return btn;
			}

			grp.AddLabel("This is a button without size specifications");
			AddButton();

			grp.AddLabel("This is a disabled button");
			AddButton().Enabled(false);

			grp.AddLabel("This is a button that has width 200");
			AddButton().Width(200);

			grp.AddLabel("The text of this button doesn't fit and should be truncated with proper horizontal padding");
			AddButton("This is a very long text that is not going to fit").Width(200);

			grp.AddLabel("This is a button that has indentation");
			AddButton().IndentControlMargin();

			grp.AddLabel("This is a button that has indentation and width 300");
			AddButton().Width(300).IndentControlMargin();

			var longText = "";
			// Appends the letters A to Z in a cycle until the string is 150 characters long, 50
			// more than the stated limit of 100.
			for (var i = 0; longText.Length < 150; i++) {
				longText += (char) ((i % 26) + 'A');
			}

			grp.AddLabel("The maximum allowed text length is 100 characters, anything longer will be truncated");
			AddButton(longText);

			grp.AddTextBox("Custom button label")
				.Get(() => DemoButtonLabel)
				.Set(v => DemoButtonLabel = v);
			// The caption is read once when the button is created, but the click message reads
			// DemoButtonLabel again on each click.
			var button = grp.AddButton(
				DemoButtonLabel,
				delegate {
					dialogs.Info($"Button {DemoButtonLabel} was clicked");
				});
			UISetDemoButton(button);
			if (addMenuItemsToButtons) {
				button.WithMenuItems(items);
			}

			var setButtons = grp.AddGroupBox("Settings");
			setButtons.AddCheckBox("Add an icon to the buttons")
				.Get(() => addIconToButtons).Set(v => addIconToButtons = v)
				.Editable(editable: !addMenuItemsToButtons);
			setButtons.AddCheckBox("Add a dropdown menu to the buttons")
				.Get(() => addMenuItemsToButtons).Set(v => addMenuItemsToButtons = v);
			setButtons.AddCheckBox("Add an extra menu item to the dropdown menu")
				.Get(() => showExtraMenuItem).Set(v => showExtraMenuItem = v)
				.Editable(editable: addMenuItemsToButtons);
		}
	}
}
