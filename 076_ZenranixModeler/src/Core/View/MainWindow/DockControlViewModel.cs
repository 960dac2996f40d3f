/*
 * Tracks the main window's docked tool windows and document tabs in two observable collections,
 * changing them only through the GUI thread executor. The view does the actual layout work: this
 * class raises request events for loading, saving and resetting the layout, floating windows and
 * setting tab indexes. Each added window's Activated event is routed to DockableWindowActivated.
 * Two flags can mute that event during bulk hides and removals. Closing runs through a
 * confirmation step before removal, and the collection-changed handler then calls OnClosed on the
 * removed tabs and reports the new active tab.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.InteropServices;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Context;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.IconProviders;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Core.View.MainWindow;

[Service]
internal class DockControlViewModel : ViewModel, IDockControlViewModel
{
	#region fields and properties

	/// <summary>
	/// Default sizes used only when a tool window is given a default Size: side docks get a width,
	/// the bottom dock gets a height, and the other dimension stays 0.
	/// </summary>
	private const int LEFT_DOCK_DEFAULT_WIDTH = 282;
	private const int RIGHT_DOCK_DEFAULT_WIDTH = 282;
	private const int BOTTOM_DOCK_DEFAULT_HEIGHT = 200;

	private readonly IEnumerable<IToolWindowProvider> toolWindowProviders;
	private readonly IProjectManager projectManager;
	private readonly IEnumerable<IDocumentViewProvider> documentViewProviders;
	private readonly IExtensionDocumentViewProvider extensionDocumentViewProvider;
	private readonly IDialogs dialogs;
	private readonly IconManager iconManager;
	private readonly IDocumentCloseBehavior documentCloseBehavior;
	private readonly IGuiThreadExecutor guiThreadExecutor;
	private readonly ILogger logger;

	public event Action<ITabContent> ActiveTabbedEditorChanged;

	public event Action<ISelectedObjectProvider> ActiveControlChanged;

	public event Action<string> RequestLoadLayout;

	public event Action<IDockableWindowViewModel> DockableWindowActivated;

	public event Func<string> RequestSaveLayout;

	public event Action RequestResetLayout;

	public event Func<IEnumerable<ITabbedEditorViewModel>> RequestOpenTabbedEditorViewModels;

	public event RequestFloatToolWindowHandler RequestFloatToolWindow;

	public event Action<string, int> RequestSetToolWindowTabIndex;

	/// <summary>
	/// Maps a dock position to the Id of a tool window; only Bottom and Left have entries, so a
	/// lookup for Right finds nothing.
	/// </summary>
	public Dictionary<DockPosition, string> DefaultSelectedToolWindow { get; } = new Dictionary<DockPosition, string>
	{
		{ DockPosition.Bottom, "ErrorList" },
		{ DockPosition.Left, "Toolbox" }
	};

	public ObservableCollection<IToolWindowViewModel> ToolWindowViewModels { get; } = new ObservableCollection<IToolWindowViewModel>();
	public ObservableCollection<ITabViewModel> DocumentWindowViewModels { get; } = new ObservableCollection<ITabViewModel>();

	/// <summary>
	/// A lazy query, re-run on every enumeration, so it always reflects the current tabs whose
	/// Content is an ITabContent; confirmation and activation work on this subset.
	/// </summary>
	public IEnumerable<ITabViewModel> TabbedWindowViewModels => DocumentWindowViewModels.Where(vm => vm.Content is ITabContent);
	private IEnumerable<ITabbedEditorViewModel> TabbedEditorViewModels => DocumentWindowViewModels.OfType<ITabbedEditorViewModel>();
	private IEnumerable<TabViewModel> TabViewModels => DocumentWindowViewModels.OfType<TabViewModel>();

	/// <summary>
	/// Turned off while tool windows are hidden or tabs are removed, so Activated events raised
	/// during those bulk changes do not reach DockableWindowActivated.
	/// </summary>
	private bool RaiseDockableWindowActivatedEvent { get; set; } = true;

	/// <summary>
	/// Gates both ActiveTabbedEditorChanged and the forwarding of DockableWindowActivated;
	/// OnTabbedEditorsClosing turns it off during removal so that only one change event is raised
	/// afterwards.
	/// </summary>
	public bool RaiseTabbedEditorActiveChangedEvents { get; set; } = true;

	#endregion

	public DockControlViewModel(IEnumerable<IToolWindowProvider> toolWindowProviders,
		IProjectManager projectManager,
		IEnumerable<IDocumentViewProvider> documentViewProviders,
		IExtensionDocumentViewProvider extensionDocumentViewProvider,
		IDialogs dialogs,
		UIFramework.IDialogManager dialogManager,
		IconManager iconManager,
		IDocumentCloseBehavior documentCloseBehavior,
		IGuiThreadExecutor guiThreadExecutor,
		ILogManager logManager)
	{
		this.toolWindowProviders = toolWindowProviders;
		this.projectManager = projectManager;
		this.documentViewProviders = documentViewProviders;
		this.extensionDocumentViewProvider = extensionDocumentViewProvider;
		this.dialogs = dialogs;
		this.iconManager = iconManager;
		this.documentCloseBehavior = documentCloseBehavior;
		this.guiThreadExecutor = guiThreadExecutor;
		logger = logManager.GetCurrentClassLogger();

		// Subscribing here means every later removal from DocumentWindowViewModels, whatever its
		// path, runs the OnClosed handling below.
		DocumentWindowViewModels.CollectionChanged += OnTabbedEditorViewModelsCollectionChanged;
	}

	/// <summary>
	/// For Remove and Reset, calls OnClosed on each removed tab and then reports the active tab. A
	/// standard Reset raised by ObservableCollection.Clear carries null OldItems, so it skips this
	/// block.
	/// </summary>
	private void OnTabbedEditorViewModelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
		if (e.Action is NotifyCollectionChangedAction.Remove or NotifyCollectionChangedAction.Reset)
		{
			if (e.OldItems != null && e.OldItems.Count > 0)
			{
				e.OldItems?.OfType<ITabViewModel>()
					.ForEach(model =>
					{
						model.OnClosed();
					});

				// Raised after OnClosed so listeners see the tab that is active once the removed
				// ones are gone; that may be null.
				RaiseActiveTabbedEditorChanged();
			}
		}
	}

	/// <summary>
	/// Takes enabled providers sorted by DefaultDockPosition descending, then by Order. Each
	/// provider's Init runs before its View and ViewModel are read. The default size and location
	/// let CalculateToolWindowSize pick the dock default, and every window starts hidden.
	/// </summary>
	public void Init()
	{
		var toolWindows = toolWindowProviders
			.Where(p => p.IsEnabled)
			.OrderByDescending(p => p.DefaultDockPosition)
			.ThenBy(p => p.Order);
		foreach (var toolWindow in toolWindows)
		{
			toolWindow.Init();
			var toolWindowViewModel = CreateToolWindowViewModel(
				toolWindow.View,
				toolWindow.ViewModel,
				toolWindow.Id,
				toolWindow.Title,
				toolWindow.DefaultDockPosition,
				toolWindow.Order,
				default,
				default,
				isVisible: false,
				isSelected: false,
				isFloating: false,
				toolWindow.DefaultIsVisible);
			toolWindowViewModel.Init();
			AddToolWindowViewModel(toolWindowViewModel);
		}
	}

	/// <summary>
	/// The whole registration runs on the GUI thread. Hidden windows stop after being added.
	/// Visible ones are floated first if needed, then given their tab index, and only then
	/// selected.
	/// </summary>
	public void RegisterToolWindow(IDockableWindowContent view, IToolWindowContentViewModel viewModel, string id, LocalizableString title, DockPosition dockPosition, int tabIndex, Size size, Point location, bool isVisible, bool isSelected, bool isFloating, bool defaultIsVisible)
	{
		guiThreadExecutor.Execute(() =>
		{
			var toolWindowViewModel = CreateToolWindowViewModel(view, viewModel, id, title, dockPosition, tabIndex, size, location, isVisible, isSelected, isFloating, defaultIsVisible);
			toolWindowViewModel.Init();
			AddToolWindowViewModel(toolWindowViewModel);

			if (!isVisible) return;

			if (isFloating)
			{
				RequestFloatToolWindow?.Invoke(id, location, size);
			}

			RequestSetToolWindowTabIndex?.Invoke(id, tabIndex);

			toolWindowViewModel.IsSelected = isSelected;
		});
	}

	/// <summary>
	/// Adds an already built view model as is, with no Init call and no default size applied.
	/// </summary>
	public void RegisterToolWindow(IToolWindowViewModel toolWindowViewModel)
	{
		AddToolWindowViewModel(toolWindowViewModel);
	}

	public void UnregisterToolWindow(IToolWindowViewModel toolWindowViewModel)
	{
		RemoveToolWindowViewModel(toolWindowViewModel);
	}

	/// <summary>
	/// The tab index becomes both Order and DefaultOrder, and the dock position fills both
	/// DockPosition and DefaultDockPosition. The content view model is linked back to its new
	/// window.
	/// </summary>
	private static ToolWindowViewModel CreateToolWindowViewModel(IDockableWindowContent view, IToolWindowContentViewModel viewModel, string id, LocalizableString title, DockPosition dockPosition, int tabIndex, Size size, Point location, bool isVisible, bool isSelected, bool isFloating, bool defaultIsVisible)
	{
		var toolWindowViewModel = new ToolWindowViewModel
		{
			Id = id,
			Title = title,
			DefaultDockPosition = dockPosition,
			DockPosition = dockPosition,
			DefaultOrder = tabIndex,
			Size = CalculateToolWindowSize(size, dockPosition),
			Location = location,
			DefaultIsVisible = defaultIsVisible,
			IsVisible = isVisible,
			IsSelected = isSelected,
			IsFloating = isFloating,
			ContentViewModel = viewModel,
			Content = view,
			Order = tabIndex
		};

		viewModel.ToolWindowViewModel = toolWindowViewModel;

		return toolWindowViewModel;
	}

	/// <summary>
	/// Only a default Size is replaced. For example, a default size docked Left gives (282, 0) and
	/// docked Bottom gives (0, 200). A given size such as (400, 300) is returned unchanged for any
	/// dock position. A default size with any other position throws ArgumentOutOfRangeException.
	/// </summary>
	private static Size CalculateToolWindowSize(Size size, DockPosition dockPosition)
	{
		if (size == default)
		{
			size = dockPosition switch
			{
				DockPosition.Left => new Size(LEFT_DOCK_DEFAULT_WIDTH, 0),
				DockPosition.Right => new Size(RIGHT_DOCK_DEFAULT_WIDTH, 0),
				DockPosition.Bottom => new Size(0, BOTTOM_DOCK_DEFAULT_HEIGHT),
				_ => throw new ArgumentOutOfRangeException(nameof(dockPosition), dockPosition, null)
			};
		}

		return size;
	}

	/// <summary>
	/// A null or empty layout resets to the default layout instead of loading. Otherwise the string
	/// goes to the view, and nothing happens if no handler is attached.
	/// </summary>
	public void RestoreLayout(string layout)
	{
		if (string.IsNullOrEmpty(layout))
		{
			ResetLayout();
			return;
		}

		RequestLoadLayout?.Invoke(layout);
	}

	public string GetCurrentLayout()
	{
		// Returns null when no handler is attached.
		return RequestSaveLayout?.Invoke();
	}

	public void ResetLayout()
	{
		RequestResetLayout?.Invoke();
	}

	/// <summary>
	/// The provider must match the document's exact runtime type. Editor creation runs on the GUI
	/// thread and falls back to the extension provider only for IDocument instances. A null result
	/// throws, and the new tab is then activated by document ID.
	/// </summary>
	public void AddTabbedEditor(IDocumentBase document, bool mergingDocument)
	{
		var documentViewProvider = documentViewProviders.FirstOrDefault(p => p.DocumentType == document.GetType());

		try
		{
			var editor = guiThreadExecutor.Execute(() =>
			{
				return documentViewProvider?.CreateTabbedEditor(document)
				       ?? (document is IDocument doc
					       ? extensionDocumentViewProvider.CreateEditorFor(doc).ValueOrDefault()
					       : null);
			});

			if (editor == null)
			{
				throw new InvalidOperationException($"Couldn't find an editor for document type '{document.GetType()}'.");
			}

			var newWindowViewModel = new TabbedEditorViewModel(editor, document, projectManager, mergingDocument)
			{
				Icon = iconManager.GetIcon(document, false)
			};

			AddDocumentWindowViewModel(newWindowViewModel);

			ActivateTabbedEditor(document);
		}
		catch (Exception e) when (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
		{
			var message = Localizations.I18n("The document cannot be opened. Documents of type '{0}' are not supported on macOS yet.", document.GetType());
			logger.ErrorException(message.OriginalValue, e);

			dialogs.Info(message);
		}
	}

	public IEnumerable<IToolWindowViewModel> GetVisibleToolWindows()
	{
		return ToolWindowViewModels.Where(vm => vm.IsVisible);
	}

	public void HideAllToolWindows()
	{
		// Hiding windows can change activation; the flag keeps those changes from being forwarded
		// as DockableWindowActivated.
		RaiseDockableWindowActivatedEvent = false;
		foreach (IToolWindowViewModel toolWindow in ToolWindowViewModels)
		{
			toolWindow.IsVisible = false;
		}

		RaiseDockableWindowActivatedEvent = true;
	}

	public void HideToolWindow(string id)
	{
		// An unknown id is ignored here, unlike GetToolWindow, which throws.
		IToolWindowViewModel toolWindow = ToolWindowViewModels.FirstOrDefault(x => x.Id == id);
		if (toolWindow != null)
		{
			toolWindow.IsVisible = false;
		}
	}

	/// <summary>
	/// Tries to close the given tabbed editor. Will ask confirmation if needed.
	/// Will return <c>true</c> if the editor was successfully closed.
	/// </summary>
	/// <param name="tabbedEditor"></param>
	public bool TryCloseTabbedEditor(ITabContent tabbedEditor)
	{
		var editorVm = TabbedWindowViewModels.FirstOrDefault(vm => vm.Content == tabbedEditor);
		// A tab that cannot be found counts as already closed, so the call returns true.
		return editorVm == null || OnTabbedEditorsClosing(new[] {editorVm});
	}

	/// <summary>
	/// Tries to close all tabbed editors. Will ask confirmation if needed.
	/// Will return <c>true</c> if the editors were successfully closed.
	/// </summary>
	public bool TryCloseAllTabbedEditors()
	{
		// ToList takes a snapshot, because removal changes DocumentWindowViewModels while the list
		// is still in use.
		return OnTabbedEditorsClosing(TabViewModels.ToList());
	}

	/// <summary>
	/// Closes the given tabbed editor immediately. Note that his is an unsafe
	/// method because it does not ask confirmation before close.
	/// </summary>
	/// <param name="tabbedEditor"></param>
	public void UnsafeCloseTabbedEditor(ITabContent tabbedEditor)
	{
		var editorVm = TabbedWindowViewModels.FirstOrDefault(vm => vm.Content == tabbedEditor);
		if (editorVm != null)
		{
			RemoveDocumentWindowViewModel(editorVm);
		}
	}

	/// <summary>
	/// Confirmation covers only the closing tabs whose content is an ITabContent. If there are
	/// none, it returns true without removing anything. A declined confirmation removes nothing.
	/// Otherwise the per-item change events are muted during removal, the finally block restores
	/// them even if removal throws, and a single ActiveTabbedEditorChanged follows.
	/// </summary>
	public bool OnTabbedEditorsClosing(IReadOnlyList<ITabViewModel> closingViewModels)
	{
		var askConfirmationViewModels = closingViewModels.Intersect(TabbedWindowViewModels).ToList();
		if (!askConfirmationViewModels.Any())
		{
			return true;
		}

		if (!documentCloseBehavior.AskConfirmationForClosing(askConfirmationViewModels))
		{
			return false;
		}

		RaiseTabbedEditorActiveChangedEvents = false;
		try
		{
			RemoveDocumentWindowViewModels(closingViewModels);
		}
		finally
		{
			RaiseTabbedEditorActiveChangedEvents = true;
		}

		RaiseActiveTabbedEditorChanged();
		return true;
	}

	public bool IsAnyTabbedEditorOpen()
	{
		// Counts only TabViewModel instances, not every entry in DocumentWindowViewModels.
		return TabViewModels.Any();
	}

	public IEnumerable<ITabbedEditor> GetTabbedEditors()
	{
		return TabbedEditorViewModels.Select(vm => vm.Editor);
	}

	public IDocumentBase GetActiveDocument()
	{
		return TabbedEditorViewModels.FirstOrDefault(vm => vm.IsActive)?.Document;
	}

	public ITabContent GetActiveTab()
	{
		return TabbedWindowViewModels.FirstOrDefault(vm => vm.IsActive)?.Content as ITabContent;
	}

	public IToolWindowViewModel GetToolWindow(string id)
	{
		// Single throws when no tool window, or more than one, has this id.
		return ToolWindowViewModels.Single(vm => vm.Id == id);
	}

	public TContentViewModel GetToolWindowContent<TContentViewModel>()
	{
		// Throws unless exactly one tool window's content view model is of the requested type.
		return ToolWindowViewModels
			.Select(vm => vm.ContentViewModel)
			.OfType<TContentViewModel>()
			.Single();
	}

	public ITabbedEditor GetTabbedEditor(IDocumentBase document)
	{
		// Matches by GetID rather than by reference, so a different instance of the same document
		// finds the editor; returns null when none is open.
		return TabbedEditorViewModels.FirstOrDefault(vm => vm.Document?.GetID() == document.GetID())?.Editor;
	}
	public IEnumerable<ITabbedEditorViewModel> GetOpenTabbedEditorViewModels()
	{
		// Returns null when the view has no handler attached.
		return RequestOpenTabbedEditorViewModels?.Invoke();
	}

	public void RaiseActiveTabbedEditorChanged()
	{
		if (RaiseTabbedEditorActiveChangedEvents)
		{
			// GetActiveTab may be null, so handlers receive null when no tab is active.
			ActiveTabbedEditorChanged?.Invoke(GetActiveTab());
		}
	}

	public void RaiseActiveControlChanged(IDockableWindowContent control)
	{
		// Content that does not implement ISelectedObjectProvider is passed on as null.
		ActiveControlChanged?.Invoke(control as ISelectedObjectProvider);
	}

	public void ActivateTabbedEditor(IDocumentBase document)
	{
		// When no open tab holds the document, tab is null and ActivateTab returns without
		// changing anything.
		var tab = TabbedEditorViewModels.FirstOrDefault(vm => vm.Document?.GetID() == document.GetID());

		ActivateTab(tab);
	}

	/// <summary>
	/// A tool window deactivates only tool windows that share its dock position, so each dock side
	/// keeps one active window. Any other window deactivates every tab with ITabContent content.
	/// The tabbed editor change event is raised in both cases.
	/// </summary>
	public void ActivateTab(IDockableWindowViewModel windowViewModel)
	{
		if(windowViewModel == null) return;
		
		if (windowViewModel is IToolWindowViewModel toolWindow)
		{
			// Deactivate all tool windows with the same dock position
			ToolWindowViewModels.Where(model => model.DockPosition == toolWindow.DockPosition)
				.ForEach(vm => vm.IsActive = false);
		}
		else
		{
			// Deactivate all tabbed editors
			TabbedWindowViewModels.ForEach(vm => vm.IsActive = false);
		}

		windowViewModel.IsActive = true;
		RaiseActiveTabbedEditorChanged();
	}

	public bool HasTab(ITabViewModel windowViewModel)
	{
		return DocumentWindowViewModels.Contains(windowViewModel);
	}

	public void AddTab(ITabViewModel windowViewModel)
	{
		if(windowViewModel != null) AddDocumentWindowViewModel(windowViewModel);
	}

	public void RemoveTab(ITabViewModel windowViewModel)
	{
		RemoveDocumentWindowViewModel(windowViewModel);
	}

	#region private methods

	private void AddDocumentWindowViewModel(ITabViewModel dockableWindowViewModel)
	{
		// The collection is changed on the GUI thread; the Activated subscription is added
		// afterwards from the calling thread.
		guiThreadExecutor.Execute(() =>
		{
			DocumentWindowViewModels.Add(dockableWindowViewModel);
		});
		
		dockableWindowViewModel.Activated += OnDockableWindowIsActivated;
	}

	private void RemoveDocumentWindowViewModel(ITabViewModel dockableWindowViewModel)
	{
		guiThreadExecutor.Execute(() =>
		{
			return DocumentWindowViewModels.Remove(dockableWindowViewModel);
		});
	}

	private void RemoveDocumentWindowViewModels(IEnumerable<ITabViewModel> dockableWindowViewModels)
	{
		guiThreadExecutor.Execute(() =>
		{
			// The flag is set inside the GUI-thread action, so it covers exactly the removal,
			// including any activation changes it causes.
			RaiseDockableWindowActivatedEvent = false;
			DocumentWindowViewModels.RemoveMany(dockableWindowViewModels);
			RaiseDockableWindowActivatedEvent = true;
		});
	}

	private void AddToolWindowViewModel(IToolWindowViewModel toolWindowViewModel)
	{
		guiThreadExecutor.Execute(() =>
		{
			ToolWindowViewModels.Add(toolWindowViewModel);
		});
		
		toolWindowViewModel.Activated += OnDockableWindowIsActivated;
	}

	private void RemoveToolWindowViewModel(IToolWindowViewModel toolWindowViewModel)
	{
		guiThreadExecutor.Execute(() =>
		{
			return ToolWindowViewModels.Remove(toolWindowViewModel);
		});
	}

	private void OnDockableWindowIsActivated(IDockableWindowViewModel dockableWindowViewModel)
	{
		// Forwards only when neither flag is muting events.
		if (!RaiseTabbedEditorActiveChangedEvents || !RaiseDockableWindowActivatedEvent) return;

		DockableWindowActivated?.Invoke(dockableWindowViewModel);
	}
	#endregion
}
