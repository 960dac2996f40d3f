/*
 * Keeps the dock's tool windows and document tabs in two observable collections and links them to
 * a view that subscribes to its events. Init builds one tool-window view model for each enabled
 * provider. AddTabbedEditor finds an editor for a document, wraps it in a TabbedEditorViewModel,
 * adds it and activates it. Closing goes through OnTabbedEditorsClosing: merging documents need a
 * confirmation, and modified documents get a save-or-discard prompt before the tab is removed.
 * Loading, saving and resetting the layout, and listing the open editors, are all handed to the
 * view through the Request events, so those calls do nothing or return null while no handler is
 * attached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Platform;
using Zenranix.Modeler.VersionControl;
using IToolWindowContentViewModel = Zenranix.Modeler.Core.View.ToolWindows.IToolWindowContentViewModel;
using SaveChangesDialog = Zenranix.Modeler.Core.View.Editors.SaveChangesDialog;
using SaveChangesResult = Zenranix.Modeler.Core.View.Editors.SaveChangesResult;
using static MoreLinq.Extensions.PartitionExtension;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	[Service]
	internal class DockControlViewModel : ViewModel, IDockControlViewModel
	{
		private readonly IEnumerable<IToolWindowProvider> toolWindowProviders;
		private readonly IProjectManager projectManager;
		private readonly IEnumerable<IDocumentViewProvider> documentViewProviders;
		private readonly IPlatformProvider platformProvider;
		private readonly IDialogs dialogs;
		private readonly IIconManager iconManager;
		private readonly IMergingDocumentCloseBehavior mergingDocumentCloseBehavior;
		private readonly IExtensionDocumentViewProvider extensionDocumentViewProvider;

		public event Action<ITabbedEditor> ActiveTabbedEditorChanged;
		public event Action<ISelectedObjectProvider> ActiveControlChanged;
		public event Action<string> RequestLoadLayout;
		public event Func<string> RequestSaveLayout;
		public event Action RequestResetLayout;
		public event Func<IEnumerable<ITabbedEditorViewModel>> RequestOpenTabbedEditorViewModels;

		public ObservableCollection<IToolWindowViewModel> ToolWindowViewModels { get; }
		public ObservableCollection<IDockableWindowViewModel> DocumentWindowViewModels { get; }

		/// <summary>
		/// Only the document tabs that carry an editor; any other IDockableWindowViewModel entries
		/// are skipped.
		/// </summary>
		private IEnumerable<ITabbedEditorViewModel> TabbedEditorViewModels =>
			DocumentWindowViewModels.OfType<ITabbedEditorViewModel>();

		/// <summary>
		/// Used by close-all and IsAnyTabbedEditorOpen. Close-all removes entries of this type that
		/// are not ITabbedEditorViewModel without any save prompt.
		/// </summary>
		private IEnumerable<TabViewModel> TabViewModels
			=> DocumentWindowViewModels.OfType<TabViewModel>();

		/// <summary>
		/// Gates RaiseActiveTabbedEditorChanged. It starts false, and until it is set, activations
		/// and removals raise no ActiveTabbedEditorChanged.
		/// </summary>
		public bool RaiseTabbedEditorChangedEvents { get; set; }

		public DockControlViewModel(IEnumerable<IToolWindowProvider> toolWindowProviders, IProjectManager projectManager,
			IEnumerable<IDocumentViewProvider> documentViewProviders, IPlatformProvider platformProvider, IDialogs dialogs,
			IIconManager iconManager, IMergingDocumentCloseBehavior mergingDocumentCloseBehavior, IExtensionDocumentViewProvider extensionDocumentViewProvider)
		{
			this.extensionDocumentViewProvider = extensionDocumentViewProvider;
			this.toolWindowProviders = toolWindowProviders;
			this.projectManager = projectManager;
			this.documentViewProviders = documentViewProviders;
			this.platformProvider = platformProvider;
			this.dialogs = dialogs;
			this.iconManager = iconManager;
			this.mergingDocumentCloseBehavior = mergingDocumentCloseBehavior;
			ToolWindowViewModels = new ObservableCollection<IToolWindowViewModel>();
			DocumentWindowViewModels = new ObservableCollection<IDockableWindowViewModel>();
			// A removed tab may have been the active one, so removals and resets announce the
			// active editor again.
			DocumentWindowViewModels.CollectionChanged += OnTabbedEditorViewModelsCollectionChanged;
		}

		private void OnTabbedEditorViewModelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Adds are not handled here; AddTabbedEditor raises the event through ActivateTab
			// instead.
			if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
			{
				RaiseActiveTabbedEditorChanged();
			}
		}

		public void Init()
		{
			// Enabled providers only, sorted by DefaultDockPosition descending, then by Order
			// ascending. The collection keeps this insertion order.
			foreach (var provider in toolWindowProviders.Where(p => p.IsEnabled)
				.OrderByDescending(p => p.DefaultDockPosition)
				.ThenBy(p => p.Order))
			{
				// The provider is initialised before its View and ViewModel are read into the
				// window model.
				provider.Init();

				var vm = CreateToolWindowViewModel(provider);
				vm.Init();
				ToolWindowViewModels.Add(vm);
			}
		}

		/// <summary>
		/// Appends at the end, outside the Init ordering. Nothing checks that id is unused, and a
		/// second window with the same id makes GetToolWindow throw.
		/// </summary>
		public void RegisterToolWindow(IDockableWindowContent view, IToolWindowContentViewModel viewModel, string id,
			string title, DefaultDockPosition defaultDockPosition,
			int defaultSize, bool defaultIsVisible, int minSize, int order)
		{
			var vm = CreateToolWindowViewModel(view, viewModel, id, title, defaultDockPosition, defaultSize, defaultIsVisible, minSize, order);

			vm.Init();
			ToolWindowViewModels.Add(vm);
		}

		public void UnregisterToolWindow(IToolWindowViewModel toolWindowViewModel)
		{
			ToolWindowViewModels.Remove(toolWindowViewModel);
		}

		private static ToolWindowViewModel CreateToolWindowViewModel(IToolWindowProvider provider)
		{
			return CreateToolWindowViewModel(provider.View, provider.ViewModel, provider.Id, provider.Title,
				provider.DefaultDockPosition,
				provider.DefaultSize, provider.DefaultIsVisible, provider.MinSize, provider.Order);
		}

		private static ToolWindowViewModel CreateToolWindowViewModel(IDockableWindowContent view, IToolWindowContentViewModel viewModel, string id,
			string title, DefaultDockPosition defaultDockPosition,
			int defaultSize, bool defaultIsVisible, int minSize, int order)
		{
			// IsVisible starts equal to the default visibility.
			var model = new ToolWindowViewModel
			{
				Id = id,
				Title = title,
				IsVisible = defaultIsVisible,
				DefaultPosition = defaultDockPosition,
				DefaultSize = defaultSize,
				DefaultIsVisible = defaultIsVisible,
				MinSize = minSize,
				Order = order,
				ContentViewModel = viewModel,
				Content = view
			};
			// Back-reference, so the content view model can reach its own window model.
			viewModel.ToolWindowViewModel = model;
			return model;
		}

		public void RestoreLayout(string layout)
		{
			// A null or empty layout falls back to the default layout.
			if (string.IsNullOrEmpty(layout))
			{
				ResetLayout();
				return;
			}

			RequestLoadLayout?.Invoke(layout);
		}

		public string GetCurrentLayout()
		{
			return RequestSaveLayout?.Invoke();
		}

		public void ResetLayout()
		{
			RequestResetLayout?.Invoke();
		}

		public void AddTabbedEditor(IDocument document)
		{
			// A provider matches only the document's exact runtime type, and only while enabled; a
			// provider registered for a base type does not match.
			var documentViewProvider =
				documentViewProviders.FirstOrDefault(p => p.DocumentType == document.GetType() && p.IsEnabled);
			// Without one, an extension's editor of the document's type (made here: it is the editor itself).
			var extensionEditor = documentViewProvider == null ? extensionDocumentViewProvider.CreateEditorFor(document).ValueOrDefault() : null;
			if (documentViewProvider == null && extensionEditor == null)
			{
				// With no editor at all, macOS gets an error dialog and the method returns; other
				// platforms throw.
				if (platformProvider.IsMac)
				{
					ShowUnsupportedOnMacMessage();
				}
				else
				{
					throw new InvalidOperationException(
						$"Couldn't find a {nameof(IDocumentViewProvider)} implementation or an extension's editor for document type '{document.GetType()}'.");
				}
				return;
			}

			try
			{
				var editor = extensionEditor ?? documentViewProvider.CreateTabbedEditor(document);
				var isMergingDocument = mergingDocumentCloseBehavior.IsMergingDocument(document);
				var vm = new TabbedEditorViewModel(editor, document, projectManager, isMergingDocument)
				{
					Icon = iconManager.GetIcon(document),
				};
				DocumentWindowViewModels.Add(vm);
				// Activation clears IsActive on every other tab, so the new editor is the only
				// active one.
				ActivateTabbedEditor(document);
			}
			catch when (platformProvider.IsMac)
			{
				// On macOS, any exception raised while creating, adding or activating the editor
				// becomes this dialog; elsewhere it propagates.
				ShowUnsupportedOnMacMessage();
			}

			void ShowUnsupportedOnMacMessage()
			{
				dialogs.Error($"The document cannot be opened. Documents of type '{document.GetType()}' are not supported on macOS yet.");
			}
		}

		public IEnumerable<IToolWindowViewModel> GetVisibleToolWindows()
		{
			return ToolWindowViewModels.Where(vm => vm.IsVisible);
		}

		public void HideAllToolWindows()
		{
			foreach (var toolWindow in ToolWindowViewModels)
			{
				toolWindow.IsVisible = false;
			}
		}

		/// <summary>
		/// An editor that has no tab counts as already closed and returns true. Otherwise the tab
		/// is removed only if the close checks pass.
		/// </summary>
		public bool TryCloseTabbedEditor(ITabbedEditor tabbedEditor)
		{
			var vm = TabbedEditorViewModels.FirstOrDefault(vm => vm.Editor == tabbedEditor);
			if (vm == null)
			{
				return true;
			}

			var closed = OnTabbedEditorsClosing(new[] { vm });
			if (closed)
			{
				DocumentWindowViewModels.Remove(vm);
			}

			return closed;
		}

		public bool TryCloseAllTabbedEditors()
		{
			// Snapshot taken first because TabViewModels is a lazy view over the collection that
			// RemoveMany then changes.
			var closingViewModels = TabViewModels.ToList();
			var closed = OnTabbedEditorsClosing(closingViewModels.OfType<ITabbedEditorViewModel>());
			if (closed)
			{
				DocumentWindowViewModels.RemoveMany(closingViewModels);
			}

			return closed;
		}

		/// <summary>
		/// Removes the tab without confirmation or save prompt; modified content is neither saved
		/// nor discarded.
		/// </summary>
		public void UnsafeCloseTabbedEditor(ITabbedEditor tabbedEditor)
		{
			var vm = TabbedEditorViewModels.FirstOrDefault(vm => vm.Editor == tabbedEditor);
			if (vm != null)
			{
				DocumentWindowViewModels.Remove(vm);
			}
		}

		public bool OnTabbedEditorsClosing(IEnumerable<ITabbedEditorViewModel> closingViewModels)
		{
			// Only view models still in the collection are checked, so a stale or repeated request
			// returns true at once.
			var viewModelsToCheck = closingViewModels
				.Intersect(TabbedEditorViewModels)
				.ToList();

			if (!viewModelsToCheck.Any())
			{
				return true;
			}

			// A tab counts as merging only if it was flagged when created and its document is
			// still merging now. Example: A flagged and still merging, B flagged but no longer
			// merging, C unflagged: A needs confirmation, while B and C go to the save prompt.
			var (mergingDocs, notMergingDocs) = viewModelsToCheck.Partition(vm =>
				vm.IsMergingDocument && mergingDocumentCloseBehavior.IsMergingDocument(vm.Document));

			if (mergingDocs.Any())
			{
				var mergingDocuments = mergingDocs.Select(vm => vm.Document).Where(doc => mergingDocumentCloseBehavior.IsMergingDocument(doc))
					.ToList();
				// Refusing the confirmation cancels the whole close, and no save prompt is shown
				// for the other documents.
				if (mergingDocuments.Any() &&
				    !mergingDocumentCloseBehavior.AskConfirmationForClosing(mergingDocuments))
				{
					return false;
				}
			}

			return SaveOrDiscardChanges(notMergingDocs);
		}

		public void OnTabbedEditorsClosed(IEnumerable<ITabbedEditorViewModel> tabbedEditorViewModels)
		{
			// Materialised because the sequence is enumerated twice below.
			tabbedEditorViewModels = tabbedEditorViewModels.ToList();
			mergingDocumentCloseBehavior.StopConflictResolution(tabbedEditorViewModels.Select(vm => vm.Document));
			foreach (var viewModel in tabbedEditorViewModels)
			{
				viewModel.OnClosed();
			}
		}

		/// <summary>
		/// Returns false only on Cancel. Example: one modified tab titled "Model" shows "Model"
		/// with empty content; two tabs show "the following documents" followed by a newline and
		/// one title per line.
		/// </summary>
		private static bool SaveOrDiscardChanges(IEnumerable<ITabbedEditorViewModel> tabbedEditorViewModels)
		{
			var modifiedViewModels = tabbedEditorViewModels.Where(viewModel => viewModel.IsModified).ToList();
			if (!modifiedViewModels.Any())
			{
				return true;
			}

			string documentsText;
			string contentText = "";
			if (modifiedViewModels.Count == 1)
			{
				documentsText = modifiedViewModels.Single().Title;
			}
			else
			{
				documentsText = "the following documents";
				contentText = Environment.NewLine +
				              modifiedViewModels
					              .Select(viewModel => viewModel.Title)
					              .NewlineSeparated();
			}

			var result = SaveChangesDialog.Show(documentsText, contentText);
			switch (result)
			{
				case SaveChangesResult.Save:
					foreach (var viewModel in modifiedViewModels)
					{
						// Editing hooks are deregistered before saving or discarding each view
						// model. One answer applies to all modified documents together.
						viewModel.DeregisterFinishEditing();
						viewModel.Save();
					}

					return true;

				case SaveChangesResult.Discard:
					foreach (var viewModel in modifiedViewModels)
					{
						viewModel.DeregisterFinishEditing();
						viewModel.Discard();
					}

					return true;

				case SaveChangesResult.Cancel:
					return false;

				default:
					// A dialog result outside the three handled values throws.
					throw new ArgumentOutOfRangeException();
			}
		}

		public bool IsAnyTabbedEditorOpen()
		{
			return TabViewModels.Any();
		}

		public IEnumerable<ITabbedEditor> GetTabbedEditors()
		{
			return TabbedEditorViewModels.Select(vm => vm.Editor);
		}

		public ITabbedEditorViewModel GetActiveTabbedEditorViewModel()
		{
			// ActivateTab normally leaves at most one tab active; null when none is.
			return TabbedEditorViewModels.FirstOrDefault(vm => vm.IsActive);
		}

		public IToolWindowViewModel GetToolWindow(string id)
		{
			// Throws when no tool window has this id or when more than one has it.
			return ToolWindowViewModels.Single(vm => vm.Id == id);
		}

		public TContentViewModel GetToolWindowContent<TContentViewModel>()
		{
			// Exactly one tool window may have content of this type; none or several make this
			// throw.
			return ToolWindowViewModels.Select(vm => vm.ContentViewModel).OfType<TContentViewModel>().Single();
		}

		public ITabbedEditor GetTabbedEditor(IDocument document)
		{
			// Matches by document ID rather than by reference; null when the document has no open
			// editor.
			return TabbedEditorViewModels.FirstOrDefault(vm => vm.Document.ID == document.ID)?.Editor;
		}

		public IEnumerable<ITabbedEditorViewModel> GetOpenTabbedEditorViewModels()
		{
			return RequestOpenTabbedEditorViewModels?.Invoke();
		}

		public void RaiseActiveTabbedEditorChanged()
		{
			if (RaiseTabbedEditorChangedEvents)
			{
				// Passes null when no editor tab is active, for example after the last tab was
				// removed.
				ActiveTabbedEditorChanged?.Invoke(GetActiveTabbedEditorViewModel()?.Editor);
			}
		}

		public void RaiseActiveControlChanged(IDockableWindowContent control)
		{
			// Content that is not an ISelectedObjectProvider is passed on as null.
			ActiveControlChanged?.Invoke(control as ISelectedObjectProvider);
		}

		public void ActivateTabbedEditor(IDocument document)
		{
			var viewModel = TabbedEditorViewModels.FirstOrDefault(vm => vm.Document.ID == document.ID);
			ActivateTab(viewModel);
		}

		public void ActivateTab(IDockableWindowViewModel windowViewModel)
		{
			// Runs before the null check, so passing null deactivates every tab without raising
			// the event.
			DocumentWindowViewModels.ForEach(vm => vm.IsActive = false);
			if (windowViewModel == null)
			{
				return;
			}

			windowViewModel.IsActive = true;
			RaiseActiveTabbedEditorChanged();
		}

		public bool HasTab(IDockableWindowViewModel windowViewModel)
		{
			return DocumentWindowViewModels.Contains(windowViewModel);
		}

		public void AddTab(IDockableWindowViewModel windowViewModel)
		{
			// A null argument is ignored. Duplicates are not checked, and adding a tab does not
			// activate it.
			if (windowViewModel != null)
			{
				DocumentWindowViewModels.Add(windowViewModel);
			}
		}

		public void RemoveTab(IDockableWindowViewModel windowViewModel)
		{
			DocumentWindowViewModels.Remove(windowViewModel);
		}
	}
}
