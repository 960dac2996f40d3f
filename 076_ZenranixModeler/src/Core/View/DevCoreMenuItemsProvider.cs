/*
 * Builds the "Core" submenu of the developer menu. Most entries open demo or test dialogs through
 * the dialog manager. Others resize the main window, open the settings folder, force a garbage
 * collection, flash the taskbar icon or deliberately hang the GUI. A nested "Exceptions" submenu
 * throws from each GUI-thread execution path so error handling can be tried out. Services come in
 * through the constructor and are captured by the menu lambdas, which run only when an item is
 * clicked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Demo;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.UrlOpeners;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Core.View.Notifications;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UIFramework.Test;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.Utility.Progress;
using static Zenranix.Modeler.Internationalization.Localizations;
using IProcessRunner = Zenranix.Modeler.Utility.Processes.IProcessRunner;
using IUrlOpener = Zenranix.Modeler.Controls.UrlOpeners.IUrlOpener;
using IGuiThreadExecutor = Zenranix.Modeler.Controls.IGuiThreadExecutor;

namespace Zenranix.Modeler.Core.View;

[Service]
internal class DevCoreMenuItemsProvider : IDevMenuProvider
{
	private readonly IProcessRunner processRunner;
	private readonly IDialogManager dialogManager;
	private readonly IDialogs dialogs;
	private readonly IUrlOpener urlOpener;
	private readonly IUrlResolver urlResolver;
	private readonly IMainWindowManager mainWindowManager;
	private readonly INotificationManager notificationManager;
	private readonly IEnumerable<IUIFrameworkControlsDemoPartProvider> uiFrameworkControlsDemoPartProviders;
	private readonly IOptionsManipulator optionsManipulator;
	private readonly IGuiThreadExecutor guiThreadExecutor;

	public DevCoreMenuItemsProvider(IProcessRunner processRunner, IDialogManager dialogManager, IDialogs dialogs, IUrlOpener urlOpener, IUrlResolver urlResolver, IMainWindowManager mainWindowManager, INotificationManager notificationManager, IEnumerable<IUIFrameworkControlsDemoPartProvider> uiFrameworkControlsDemoPartProviders, IOptionsManipulator optionsManipulator, IGuiThreadExecutor guiThreadExecutor)
	{
		this.processRunner = processRunner;
		this.dialogManager = dialogManager;
		this.dialogs = dialogs;
		this.urlOpener = urlOpener;
		this.urlResolver = urlResolver;
		this.mainWindowManager = mainWindowManager;
		this.notificationManager = notificationManager;
		this.uiFrameworkControlsDemoPartProviders = uiFrameworkControlsDemoPartProviders;
		this.optionsManipulator = optionsManipulator;
		this.guiThreadExecutor = guiThreadExecutor;
	}

	// The items in the DEV menu (DevMenuPlugin).
	public IEnumerable<System.Windows.Forms.ToolStripItem> CreateItems() => GetMenuItems().Select(DevMenuPlugin.CreateItem);

	private IEnumerable<IMenuItemViewModel> GetMenuItems()
	{
		// A single top-level item with a no-op action; its children are built eagerly here, not
		// when the menu opens.
		yield return new MenuItemViewModel(TopLevelMenu.Dev, 0, "Core".I18n(), () => { }, GetChildMenuItems());
	}

	private List<IMenuItemViewModel> GetChildMenuItems()
	{
		List<IMenuItemViewModel> childMenuItems = new List<IMenuItemViewModel>();
		// Starting at -1 with ++order gives the items orders 0, 1, 2 and so on, in list order.
		// With twelve entries, the last one gets order 11, so inserting an item shifts the orders
		// of every later item.
		int order = -1;

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "UIFramework Demo".Ellipsify().I18n(), () =>
		{
			dialogManager.ShowEtoDialog(new UIFrameworkDialogsDemo(dialogManager, dialogs, urlResolver, uiFrameworkControlsDemoPartProviders));
		}));

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Controls Demo".Ellipsify().I18n(), () =>
		{
			dialogManager.ShowEtoDialog(new ControlsDemo(dialogs));
		}));

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Notification Popup Demo".Ellipsify().I18n(), () =>
		{
			dialogManager.ShowEtoDialog(new NotificationDemoDialog(notificationManager, dialogs));
		}));

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Custom State Button Demo".Ellipsify().I18n(), () =>
		{
			dialogManager.ShowEtoDialog(new CustomStateButtonDemoDialog());
		}));

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Dana Size™".I18n(), DanaSize));

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Open Settings Folder".Ellipsify().I18n(), () =>
		{
			ShowSettingsDir(processRunner);
		}));

		// Runs a full collection on the GUI thread, blocking it until the collection finishes.
		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Garbage Collect".I18n(), GC.Collect));

		// A parent-only entry: its own action does nothing and the work lives in the children.
		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Exceptions".I18n(), () => { }, GetExceptionMenuItems()));

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Flash Taskbar Icon".Ellipsify().I18n(), FlashTaskbarIcon));

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Progress Bar Test".Ellipsify().I18n(), () =>
		{
			dialogManager.ShowEtoDialog(new ProgressBarTestDialog(mainWindowManager));
		}));

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Deadlock".I18n(), Deadlock));

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Manipulate Feature Flags".Ellipsify().I18n(), () =>
		{
			dialogManager.ShowEtoDialog(new ManipulateFeatureFlagsForm(optionsManipulator));
		}));

		return childMenuItems;
	}

	/// <summary>
	/// Six entries with orders 0 to 5. Each raises the same InvalidOperationException through a
	/// different route: on the menu action itself, inside Execute, inside ExecuteAsync, and inside
	/// ExecuteAsyncAsTask with an action or a Func&lt;int&gt;. The tasks returned by the async
	/// variants are discarded, so any failure surfaces only through whatever those calls do with
	/// it.
	/// </summary>
	private List<IMenuItemViewModel> GetExceptionMenuItems()
	{
		List<IMenuItemViewModel> childMenuItems = new List<IMenuItemViewModel>();
		int order = -1;

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Directly Throw an Exception".I18n(), () => { throw new InvalidOperationException("Oh noes!"); }));

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Throw an Exception within Execute".I18n(), () => { guiThreadExecutor.Execute(() => { throw new InvalidOperationException("Oh noes!"); }); }));

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Throw an Exception within ExecuteAsync".I18n(), () => { guiThreadExecutor.ExecuteAsync(() => { throw new InvalidOperationException("Oh noes!"); }); }));

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Throw an Exception within ExecuteAsyncAsTask (Action)".I18n(), () => { guiThreadExecutor.ExecuteAsyncAsTask(() => { throw new InvalidOperationException("Oh noes!"); }, false); }));

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Throw an Exception within ExecuteAsyncAsTask (Func)".I18n(), () => { guiThreadExecutor.ExecuteAsyncAsTask<int>(() => { throw new InvalidOperationException("Oh noes!"); }); }));

		childMenuItems.Add(new MenuItemViewModel(TopLevelMenu.Dev, ++order, "Unhandled Exceptions Test Dialog".Ellipsify().I18n(), () =>
		{
			dialogManager.ShowEtoDialog(new UnhandledExceptionsTestDialog(guiThreadExecutor));
		}));

		return childMenuItems;
	}

	private static void DanaSize()
	{
		// Acts on the Eto application's main form, not on a window passed in.
		Form mainForm = Eto.Forms.Application.Instance.MainForm;
		// Restored to Normal first, so the 1280 × 768 size applies to a restored window rather
		// than a maximized or minimized one.
		mainForm.WindowState = WindowState.Normal;
		mainForm.Size = new(1280, 768);
	}

	private static void ShowSettingsDir(IProcessRunner processRunner)
	{
		// Opens the directory that holds the settings file, not the file itself.
		string dir = Path.GetDirectoryName(ModelerSettingsManager.SettingsFilePath);
		processRunner.OpenFolderInFileManager(dir);
	}

	private void FlashTaskbarIcon()
	{
		// The message blocks until closed, so the 2-second countdown starts only after the user
		// dismisses it.
		dialogs.Info("Studio Pro may flash its taskbar icon to attract attention when the main window does not have the focus.\r\n\r\nTo test this feature, minimize the main window, or make a different window active, within 2 seconds after closing this dialog.\r\n\r\nIf you keep Studio Pro's main window active, nothing should happen.");

		System.Timers.Timer timer = new System.Timers.Timer();
		timer.Interval = 2000; // Milliseconds
		// Fires once. System.Timers.Timer raises Elapsed on a thread-pool thread unless a
		// synchronizing object is set, and none is set here.
		timer.AutoReset = false;
		timer.Elapsed += (_, _) => mainWindowManager.FlashMainWindow();
		timer.Enabled = true; // Start the timer
	}

	private void Deadlock()
	{
		// Each loop pass takes about one second through Count, so the countdown lasts about five
		// seconds. Cancelling at any point before it ends returns without reaching BadDeadlock.
		ProgressUtil.Do(true, true, info =>
		{
			// Counts 5, 4, 3, 2, 1, so the progress bar drains from 5/5 to 1/5.
			for (int i = 5; i > 0; i--)
			{
				Count(i, info);

				if (info.IsCancellationRequested)
				{
					return;
				}
			}

			info.ReportMessage("Entering deadlock. You have been warned.");
			// Shows 0 of 5 as the last visible state before the hang.
			info.ReportProgress(0, 5);

			// Give the GUI time to update the status message.
			Thread.Sleep(100);

			BadDeadlock();
		});
	}

	/// <summary>
	/// Reports "count of 5" and then sleeps one second. For example, count = 3 shows the message
	/// with 3 and a bar at 3/5.
	/// </summary>
	private static void Count(int count, IProgressInfo info)
	{
		info.ReportMessage("Going to deadlock in {0}. Get out while you still can!".I18n(count));
		info.ReportProgress(count, 5);
		Thread.Sleep(1000);
	}

	/// <summary>
	/// Called only at the end of the Deadlock worker, after the countdown. No cancellation check
	/// follows once it is entered.
	/// </summary>
	private void BadDeadlock()
	{
		// This executes a GUI action in the background while the UI is blocked for a different reason.
		// This can easily cause a deadlock - this is the intention of this method.
		guiThreadExecutor.Execute(() => Task.Run(() => guiThreadExecutor.Execute(() => { })).Wait());
	}
}
