/*
 * Describes a demo form whose footer buttons follow settings edited in the form itself.
 * CollectControls binds a numeric field and three check boxes to ExtraButtonsCount,
 * ReverseFormButtons and two static flags. GetButtons reads them to yield the numbered extra
 * buttons first, then Action, Default (with a two-item menu when enabled), OK, Cancel and Close,
 * either in that order or reversed. Every button only reports its click through the injected
 * dialogs.
 */
using Eto.Forms;

using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Theming;

using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.UIFramework.Test {
	internal class UIFrameworkButtonsDemo : DefaultFormSpec {
		/// <summary>
		/// Static, so these two choices persist across instances of the demo, unlike the instance
		/// properties below.
		/// </summary>
		private static bool splitDefaultButton = false;
		private static bool setHelpPage = true;

		public UIFrameworkButtonsDemo(IDialogs dialogs): base() {
			this.dialogs = dialogs;
		}

		int ExtraButtonsCount {
			get; set;
		}

		bool ReverseFormButtons {
			get; set;
		}

		public override string Title {
			get {
				return @"UIFramework Buttons Demo".NotI18n();
			}
		}

		public override string HelpPageName {
			// Yields null when the 'Set help page' box is cleared.
			get { return setHelpPage ? "buttons" : null; }
		}

		public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form) {
			List<ButtonSpec> buttons = new List<ButtonSpec>();
			for (int i = 0; i < ExtraButtonsCount; ++i) {
				// Copied into a loop-local variable so each click lambda captures its own number;
				// capturing i would give every lambda the value it has after the loop ends. With 2
				// extra buttons, the clicks report 1 and 2.
				int buttonId = i + 1;
				buttons.Add(new ButtonSpec($"Extra #{buttonId}".NotI18n(), () => {
					dialogs.Info($"Extra Button #{buttonId} is clicked!");
				}));
			}
			var defaultButton = new ActionButton("Default".NotI18n(), () => {
				dialogs.Info("Default button is clicked!");
			}, true, true, true);
			if (splitDefaultButton) {
				var menuItems = new List<MenuItemModel> {
					new ActionMenuItemModel("Menu item 1".Ellipsify().NotI18n(), () => {
						dialogs.Info("Menu item 1 was clicked!");
					}),
					new ActionMenuItemModel("Menu item 2".Ellipsify().NotI18n(), () => {
						dialogs.Info("Menu item 2 was clicked!");
					})
				};
				defaultButton.WithMenuItems(menuItems);
			}
			List<ButtonSpec> otherButtons = new List<ButtonSpec>() {
				new ActionButton("Action".NotI18n(), () => {
					dialogs.Info("Action button is clicked!");
				}, false, false, false),
				defaultButton,
				new OkButton(true, false, false, true),
				new CancelButton(true, false, true, false),
				new CloseButton(true, false, false),
			};
			buttons.AddRange(otherButtons);
			// The whole list is reversed, so with one extra button the order becomes Close,
			// Cancel, OK, Default, Action, Extra #1.
			var formButtons = !ReverseFormButtons ? buttons : buttons.AsReadOnly().Reverse();
			foreach (var button in formButtons) {
				yield return button;
			}
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm) {
			grp.AddLabel("Buttons test dialog".NotI18n()).FontSize(FontSize.Heading);

			grp.AddLabel("The default button should be focused when the dialog is opened.".NotI18n());
			grp.AddLabel("Also, on macOS it will not close the dialog, and should be left - aligned, whereas the ‘Close’ button should be right-aligned.".NotI18n());

			grp.AddLabel("You can adjust the number of extra buttons and change position of the other buttons.".NotI18n());

			grp.AddNumericUpDown("Extra buttons:".NotI18n(), 0, int.MaxValue, 1).Get(() => ExtraButtonsCount).Set(v => ExtraButtonsCount = v);
			grp.AddCheckBox("Set help page".NotI18n()).Get(() => setHelpPage).Set(v => setHelpPage = v);
			grp.AddCheckBox("Default button with dropdown menu".NotI18n()).Get(() => splitDefaultButton).Set(v => splitDefaultButton = v);
			grp.AddCheckBox("Reverse form buttons".NotI18n()).Get(() => ReverseFormButtons).Set(v => ReverseFormButtons = v);
		}

		private readonly IDialogs dialogs;
	}
}
