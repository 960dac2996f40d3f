/*
 * Drives the toolbox tool window. It follows the active editor, moves its ToolsChanged
 * subscription to each new editor, and rebuilds one ToolboxTabViewModel per item from the editor's
 * GetTools while the window is selected. Each rebuild cancels the one before it, fetches tools on
 * a worker thread, and then clears and refills TabViewModels under a one-slot semaphore. Mode and
 * EmptyText tell the view what to show: a not-editable message, an empty or loading message, or
 * the tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Presenters;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Threading;
using Zenranix.Common;
using Zenranix.Modeler.Core.View.Editors;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class ToolboxViewModel : ToolWindowContentViewModelBase, IToolWindowEmptyViewModel
	{
		private static readonly LocalizableString EMPTY_TOOLBOX_MESSAGE = Localizations.I18n("No tools available");
		private static readonly LocalizableString LOADING_MESSAGE = Localizations.I18n("Loading…");
		private static readonly LocalizableString NOT_EDITABLE_DOCUMENT_MESSAGE = Localizations.I18n("The current document is not editable");
		private readonly ITabbedEditorManager tabbedEditorManager;
		private readonly IAnalyticsEventManager analyticsEventManager;
		private readonly IToolboxTabViewModeManager toolboxTabViewModeManager;
		private readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);
		private LocalizableString emptyText = EMPTY_TOOLBOX_MESSAGE;
		[CanBeNull]
		private CancellationTokenSource activeTokenSource;
		private ToolboxMode mode;

		public IList<ToolboxTabViewModel> TabViewModels { get; } = new List<ToolboxTabViewModel>();
		
		public ToolboxViewModel(ITabbedEditorManager tabbedEditorManager,
								IAnalyticsEventManager analyticsEventManager,
								IToolboxTabViewModeManager toolboxTabViewModeManager,
								IProjectManager projectManager)
		{
			this.tabbedEditorManager = tabbedEditorManager;
			this.analyticsEventManager = analyticsEventManager;
			this.toolboxTabViewModeManager = toolboxTabViewModeManager;
			
			tabbedEditorManager.ActiveEditorChanged += async (newEditor, oldEditor) => await UpdateToolboxAsync(newEditor, oldEditor).ConfigureAwait(continueOnCapturedContext: false);
			projectManager.ProjectClosed += (_, _) => ProjectClosed?.Invoke();
		}

		public event System.Func<Task> ContentChanged;
		public event System.Action ProjectClosed;

		protected override Task UpdateAsync()
		{
			return UpdateToolboxInternalAsync(tabbedEditorManager.ActiveEditor);
		}

		internal async Task UpdateToolboxAsync(ITabbedEditor newEditor, ITabbedEditor oldEditor)
		{
			if (oldEditor != null)
			{
				oldEditor.ToolsChanged -= OnToolsChangedAsync;
			}
			if (newEditor != null)
			{
				newEditor.ToolsChanged += OnToolsChangedAsync;
			}

			// While the toolbox is hidden, it only rewires the subscription and shows the loading
			// message; the real load happens later, when selection triggers UpdateAsync.
			if (!IsSelected)
			{
				EmptyText = LOADING_MESSAGE;
				Mode = ToolboxMode.Empty;
				return;
			}
			
			await UpdateToolboxInternalAsync(newEditor).ConfigureAwait(continueOnCapturedContext: false);
		}

		private async Task UpdateToolboxInternalAsync(ITabbedEditor tabbedEditor)
		{
			var semaphoreAcquired = false;
			var currentThreadTokenSource = new CancellationTokenSource();
			try
			{
				// Cancel the prior call, if any, then store the currently executing one
				var previousTokenSource = Interlocked.Exchange(ref activeTokenSource, currentThreadTokenSource);
				try
				{
					previousTokenSource?.Cancel();
				}
				catch (ObjectDisposedException)
				{
					// The prior call has already finished and disposed its source.
				}
				var cancellationToken = currentThreadTokenSource.Token;
				// A newer update that ran its exchange in the meantime may already have cancelled
				// this one; the throw is caught below and ends this call quietly.
				cancellationToken.ThrowIfCancellationRequested();

				// Tools are fetched only for a design-time-editable IDocument; a null editor or
				// any other document gets an empty array without using a worker thread.
				var isEditableDocument = tabbedEditor?.Document is IDocument document && document.IsDesignTimeEditable;
				var tabs = isEditableDocument
							   ? await Task.Run(() => tabbedEditor.GetTools()?.ToArray() ?? []).ConfigureAwait(continueOnCapturedContext: false)
							   : [];

				// Waiting with this call's token lets a newer update cancel a call that is still
				// queued for the semaphore.
				await this.semaphoreSlim.WaitAsync(currentThreadTokenSource.Token).ConfigureAwait(continueOnCapturedContext: false);
				semaphoreAcquired = true;

				TabViewModels.Clear();
				// A non-editable document shows the read-only message, but with no editor at all
				// it falls through to the empty-toolbox message, because tabs is empty.
				if (!isEditableDocument && tabbedEditor != null)
				{
					EmptyText = NOT_EDITABLE_DOCUMENT_MESSAGE;
					Mode = ToolboxMode.ReadOnly;
					return;
				}

				if (!tabs.Any())
				{
					EmptyText = EMPTY_TOOLBOX_MESSAGE;
					Mode = ToolboxMode.Empty;
					return;
				}

				TabViewModels.AddRange(
					tabs.Select(tab => new ToolboxTabViewModel(tab, this.analyticsEventManager, this.toolboxTabViewModeManager))
				);

				// Subscribers are awaited before Mode switches to Content; if there are several
				// subscribers, only the last one's task is awaited.
				if (this.ContentChanged != null)
					await this.ContentChanged.Invoke().ConfigureAwait(continueOnCapturedContext: false);

				Mode = ToolboxMode.Content;
			}
			catch (OperationCanceledException)
			{
				/* swallow */
			}
			finally
			{
				if (semaphoreAcquired)
				{
					this.semaphoreSlim.Release();
				}
				// Clears the shared source only if it still belongs to this call, so a newer
				// update's source is never removed. This call's source is then disposed, which is
				// why Cancel above can throw ObjectDisposedException.
				Interlocked.CompareExchange(ref activeTokenSource, null, currentThreadTokenSource);
				currentThreadTokenSource.Dispose();
			}

			
		}

		/// <summary>
		/// Reloads whichever editor is active when the event fires.
		/// </summary>
		private async void OnToolsChangedAsync()
		{
			await UpdateToolboxInternalAsync(tabbedEditorManager.ActiveEditor).ConfigureAwait(continueOnCapturedContext: false);
		}

		public bool IsEmpty
		{
			get
			{
				// Initializing also counts as empty, so the empty view shows before the first
				// load.
				switch (mode)
				{
					case ToolboxMode.Initializing:
					case ToolboxMode.Empty:
						return true;
					default:
						return false;
				}
			}
		}

		public LocalizableString EmptyText
		{
			get => this.emptyText;
			private set => this.SetField(ref this.emptyText, value);
		}

		public ToolboxMode Mode
		{
			get => this.mode;
			private set
			{
				// IsEmpty is derived from mode, so its change is raised only when Mode actually
				// changes.
				if (SetField(ref this.mode, value))
				{
					OnPropertyChanged(nameof(IsEmpty));
				}
			}
		}
	}
}
