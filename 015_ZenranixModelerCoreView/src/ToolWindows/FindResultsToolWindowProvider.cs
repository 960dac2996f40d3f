/*
 * Provides two find-results tool windows that share one abstract base. Each provider's Init
 * creates a FindResultsViewModel and a FindResultsControl. Searches and next/previous requests go
 * to that view model, and the provider then activates its own window by Id. The first window can
 * be locked and reports itself unavailable while locked. The second never locks and is always
 * available. FindResultsToolbar binds to the view model to show a count caption, limit results to
 * the current tab, refresh, optionally lock, and pick a result type from a menu.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	[Service]
	public class FindResults1ToolWindowProvider : FindResultsToolWindowProvider
	{
		public const string ID = "FindResults1";

		public FindResults1ToolWindowProvider(IDocumentManager documentManager, IDocumentTypeRegistry documentTypeRegistry, IDocumentViewManager documentViewManager, IIconManager iconManager, IModelerSettingsManager modelerSettingsManager, IProjectManager projectManager, IToolWindowManager toolWindowManager)
			: base(documentManager, documentTypeRegistry, documentViewManager, iconManager, modelerSettingsManager, projectManager, toolWindowManager)
		{
		}

		public override string Id
		{
			get { return ID; }
		}

		public override string Title
		{
			get { return "Find Results 1"; }
		}

		public override string MenuItemTitle
		{
			get { return "&Find Results 1"; }
		}

		public override int MenuItemPosition
		{
			get { return 7; }
		}

		public override int Order
		{
			get { return 9; }
		}

		public override bool Available
		{
			// Reads the view model created in Init, so calling this before Init throws. While the
			// user has locked this window's results, it reports itself unavailable.
			get { return !FindResultsViewModel.Locked; }
		}

		public override bool CanBeLocked
		{
			get { return true; }
		}
	}

	[Service]
	public class FindResults2ToolWindowProvider : FindResultsToolWindowProvider
	{
		public const string ID = "FindResults2";

		public FindResults2ToolWindowProvider(IDocumentManager documentManager, IDocumentTypeRegistry documentTypeRegistry, IDocumentViewManager documentViewManager, IIconManager iconManager, IModelerSettingsManager modelerSettingsManager, IProjectManager projectManager, IToolWindowManager toolWindowManager)
			: base(documentManager, documentTypeRegistry, documentViewManager, iconManager, modelerSettingsManager, projectManager, toolWindowManager)
		{
		}

		public override string Id
		{
			get { return ID; }
		}

		public override string Title
		{
			get { return "Find Results 2"; }
		}

		public override string MenuItemTitle
		{
			get { return "F&ind Results 2"; }
		}

		public override int MenuItemPosition
		{
			get { return 8; }
		}

		public override bool DefaultIsVisible
		{
			get { return false; }
		}

		public override int Order
		{
			get { return 10; }
		}

		public override bool Available
		{
			get { return true; }
		}

		/// <summary>
		/// Returning false means the toolbar built for this window has no lock button.
		/// </summary>
		public override bool CanBeLocked
		{
			get { return false; }
		}
	}

	internal class FindResultsToolbar : Controls.ToolBar.ToolBar
	{
		public FindResultsToolbar(FindResultsViewModel viewModel)
		{
			DataContext = viewModel;

			var label = new Label();
			// The label text is recomputed each time FoundResults changes, by converting that
			// tuple through ShowCaption.
			label.TextBinding.BindDataContext(Binding.Property((FindResultsViewModel m) => m.FoundResults).Convert<string>(ShowCaption));

			AddControl(new Panel
			{
				Content = label,
				Padding = new Eto.Drawing.Padding(0, 2, 2, 2)
			}, ToolBarItemAlignment.Left);

			// The toggle starts from LimitToCurrentTab as it is at construction time.
			var limitButton = AddToggleButton(EtoIcons.Page, "Limit to current tab", "", viewModel.LimitToCurrentTab, alignment: ToolBarItemAlignment.Right);
			// This binding runs one way only: each user toggle is written into the view model, but
			// later changes to LimitToCurrentTab do not update the button.
			Binding.AddPropertyEvent(limitButton, c => c.Checked, (s, e) => { viewModel.LimitToCurrentTab = limitButton.Checked; });

			AddSeparatorIfNecessary(ToolBarItemAlignment.Right);

			AddButton(EtoIcons.Refresh, viewModel.Search, "Refresh", null, ToolBarItemAlignment.Right);

			// The lock button is added only for view models built with CanBeLocked true, which is
			// the first window's provider.
			if (viewModel.CanBeLocked)
			{
				// The lock toggle always starts unchecked; checking it sets Locked on the view
				// model.
				var lockResultsButton = AddToggleButton(EtoIcons.Lock, "Lock results", "", false, alignment: ToolBarItemAlignment.Right);
				Binding.AddPropertyEvent(lockResultsButton, c => c.Checked, (s, e) => viewModel.Locked = lockResultsButton.Checked);
			}

			AddSeparatorIfNecessary(ToolBarItemAlignment.Right);

			// The menu is built from a snapshot of the items. The next two bindings replace the
			// items and the label whenever the view model reports changes to those properties.
			var typeMenu = AddMenu(null, viewModel.TypeMenuLabel, viewModel.TypeMenuItems.ToList(), "", ToolBarItemAlignment.Right);
			Binding.AddPropertyEvent(viewModel, vm => vm.TypeMenuItems, (s, e) => { typeMenu.MenuItems = viewModel.TypeMenuItems.ToList(); });
			Binding.AddPropertyEvent(viewModel, vm => vm.TypeMenuLabel, (s, e) => { typeMenu.Label = viewModel.TypeMenuLabel; });
		}

		/// <summary>
		/// For example, (true, 25, "classes", 10) gives "Found 25 classes (10 shown)", and (true,
		/// 3, "classes", 3) gives "Found 3 classes". When ShowMessage is false the result is an
		/// empty string whatever the counts are.
		/// </summary>
		private static string ShowCaption((bool ShowMessage, int TotalCount, string TypeName, int VisibleCount) value)
		{
			if (!value.ShowMessage)
				return string.Empty;

			var caption = $"Found {value.TotalCount} {value.TypeName}";
			if (value.VisibleCount < value.TotalCount)
				caption += $" ({value.VisibleCount} shown)";

			return caption;
		}
	}

	public abstract class FindResultsToolWindowProvider : ToolWindowProvider, ISearchProvider
	{
		private readonly IDocumentManager documentManager;
		private readonly IDocumentTypeRegistry documentTypeRegistry;
		private readonly IDocumentViewManager documentViewManager;
		private readonly IIconManager iconManager;
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IProjectManager projectManager;
		private readonly IToolWindowManager toolWindowManager;

		/// <summary>
		/// Created in Init; View returns null until Init has run.
		/// </summary>
		private FindResultsControl view;

		public FindResultsToolWindowProvider(IDocumentManager documentManager, IDocumentTypeRegistry documentTypeRegistry, IDocumentViewManager documentViewManager, IIconManager iconManager, IModelerSettingsManager modelerSettingsManager, IProjectManager projectManager, IToolWindowManager toolWindowManager)
		{
			this.documentManager = documentManager;
			this.documentTypeRegistry = documentTypeRegistry;
			this.documentViewManager = documentViewManager;
			this.iconManager = iconManager;
			this.modelerSettingsManager = modelerSettingsManager;
			this.projectManager = projectManager;
			this.toolWindowManager = toolWindowManager;
		}

		public FindResultsViewModel FindResultsViewModel { get; protected set; }

		public override bool DefaultIsVisible
		{
			get { return false; }
		}

		public override MainWindow.DefaultDockPosition DefaultDockPosition
		{
			get { return MainWindow.DefaultDockPosition.Bottom; }
		}

		public override IDockableWindowContent View
		{
			get { return view; }
		}

		public override IToolWindowContentViewModel ViewModel => FindResultsViewModel;

		public abstract bool Available { get; }
		public abstract bool CanBeLocked { get; }

		public override void Init()
		{
			// The subclass's CanBeLocked value is handed to the view model, which the toolbar
			// consults when deciding whether to add the lock button.
			FindResultsViewModel = new FindResultsViewModel(CanBeLocked, documentManager, documentTypeRegistry, documentViewManager, iconManager, modelerSettingsManager, projectManager);
			view = new FindResultsControl(FindResultsViewModel);
		}

		public void PerformSearch(IFindResultsProvider provider)
		{
			// Results are loaded before the window is activated, so the window already shows the
			// new results when it comes forward.
			FindResultsViewModel.ShowNewResults(provider);
			toolWindowManager.ActivateToolWindow(Id);
		}

		public void ShowNextResult()
		{
			// Each navigation step also re-activates this window, so the current result stays
			// visible even if another window had focus.
			FindResultsViewModel.NextResult();
			toolWindowManager.ActivateToolWindow(Id);
		}

		public void ShowPreviousResult()
		{
			FindResultsViewModel.PreviousResult();
			toolWindowManager.ActivateToolWindow(Id);
		}
	}
}
