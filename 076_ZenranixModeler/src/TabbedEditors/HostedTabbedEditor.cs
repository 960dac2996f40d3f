/*
 * Wraps an existing ITabbedEditor, which must be a TabbedEditorControl, in an Eto panel so it can
 * be shown as a tab. A conflict status bar can be stacked above it. Nearly every ITabbedEditor
 * member forwards to the wrapped editor. Three of its events are re-raised from this object, two
 * of them through Application.Instance.Invoke, while EditCapabilitiesChanged subscriptions go
 * straight to the wrapped editor. When the content finishes loading, a wrapped
 * UIFrameworkTabbedEditorControl is resized to the panel's DPI-scaled size and rebuilt.
 */
using System;
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.EditActions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Size = System.Drawing.Size;
using HorizontalAlignment = Eto.Forms.HorizontalAlignment;

namespace Zenranix.Modeler.TabbedEditors
{
	public class HostedTabbedEditor : Panel, ITabbedEditor, Core.View.Editors.IImageCreatorProvider
	{
		private readonly TabbedEditorControl legacyEditor;
		private readonly Option<Control> conflictStatusBar;

		public HostedTabbedEditor(IConflictStatusBarFactory conflictStatusBarFactory, ITabbedEditor legacyEditor)
		{
			// Any other ITabbedEditor implementation makes this cast throw InvalidCastException.
			this.legacyEditor = (TabbedEditorControl)legacyEditor;
			// These handlers are attached once here and not detached anywhere in this class.
			legacyEditor.ToolsChanged += RaiseToolsChanged;
			legacyEditor.SelectedObjectChanged += RaiseSelectedObjectChanged;
			legacyEditor.TabsUpdateRequested += RaiseTabsUpdateRequested;
			Content = new TabbedEditorHost(legacyEditor);
			var host = new TabbedEditorHost(legacyEditor);
			// The factory may return no bar, in which case only the host is stacked.
			conflictStatusBar = conflictStatusBarFactory.CreateStatusBar(legacyEditor.Document);
			var stackLayout = new StackLayout();
			if (conflictStatusBar.HasValue)
			{
				stackLayout.Items.Add(new StackLayoutItem(conflictStatusBar.Value,
					HorizontalAlignment.Stretch));
			}

			// The third argument makes the host expand to fill the space left below the status
			// bar.
			stackLayout.Items.Add(new StackLayoutItem(host, HorizontalAlignment.Stretch,
				true));
			Content = stackLayout;
			// Subscribed on the stack layout, which is the final Content.
			Content.LoadComplete += OnContentLoadComplete;
		}

		/// <summary>
		/// The hosted editor's image, when it makes one (File > Export as Image).
		/// </summary>
		public bool TryGetImageCreator(out ICreateImage imageCreator)
		{
			// Returns false with a null creator when the wrapped editor does not implement
			// ICreateImage.
			imageCreator = legacyEditor as ICreateImage;
			return imageCreator != null;
		}

		public bool IsInNeutralMode => legacyEditor.IsInNeutralMode;
		public bool IsDragging => legacyEditor.IsDragging;
		public IDocument Document => legacyEditor.Document;
		public Selection Selection => legacyEditor.Selection;
		public bool IsModified => legacyEditor.IsModified;
		public bool IsReadonly => legacyEditor.IsReadonly;
		public string Title => legacyEditor.Title;

		/// <summary>
		/// Null whenever the editor is not in neutral mode, even if something is selected.
		/// </summary>
		public object SelectedObject => IsInNeutralMode ? Selection.GetSingle() : null;
		public void Save() => legacyEditor.Save();
		public IEnumerable<ToolboxTab> GetTools() => legacyEditor.GetTools();
		/// <summary>
		/// Always null here, whatever the wrapped editor offers.
		/// </summary>
		public ISelectedObjectProvider GetSelectedObjectProvider() => null;

		public void RebuildContents() => legacyEditor.RebuildContents();
		public event Action ToolsChanged;
		public event Action SelectedObjectChanged;
		public event Action EditCapabilitiesChanged { add => legacyEditor.EditCapabilitiesChanged += value; remove => legacyEditor.EditCapabilitiesChanged -= value; }
		public bool SuppressEditActions => legacyEditor.SuppressEditActions;
		public bool SuppressFindAction => legacyEditor.SuppressFindAction;
		public event Action TabsUpdateRequested;
		public void Discard() => legacyEditor.Discard();
		public IConnectorData GetConnectorData() => legacyEditor.GetConnectorData();
		public bool CanActivateConnectorNodes() => legacyEditor.CanActivateConnectorNodes();
		public void Shown() { }
		private void OnContentLoadComplete(object sender, EventArgs e)
		{
			if (legacyEditor is UIFrameworkTabbedEditorControl control)
			{
				// Width and Height are passed through DpiUtil before being given to the wrapped
				// control, and the contents are then rebuilt at that size.
				control.Control.Size = new Size(DpiUtil.DpiAware(Width), DpiUtil.DpiAware(Height));
				RebuildContents();
			}
		}
		public void OnSizeChanged() => legacyEditor.OnSizeChanged();
		public void OnTabClosed() => legacyEditor.OnTabClosed();

		public bool CanHandleEditAction(EditAction action) => legacyEditor.CanHandleEditAction(action);
		public void HandleEditAction(EditAction editAction) => legacyEditor.HandleEditAction(editAction);
		public string GetUndoDescription() => legacyEditor.GetUndoDescription();
		public string GetRedoDescription() => legacyEditor.GetRedoDescription();
		public bool CanEditProperties(object obj) => legacyEditor.CanEditProperties(obj);
		public void DeregisterFinishEditing() => legacyEditor.DeregisterFinishEditing();
		public void EditProperties(object obj) => legacyEditor.EditProperties(obj);
		public void FocusElement(FocusInfo focusInfo) => legacyEditor.FocusElement(focusInfo);

		/// <summary>
		/// Raised directly on the thread where the wrapped editor fired it.
		/// </summary>
		private void RaiseToolsChanged() => ToolsChanged?.Invoke();

		/// <summary>
		/// Application.Instance.Invoke runs the handlers on the Eto UI thread, even when the
		/// wrapped editor fires from another thread.
		/// </summary>
		private void RaiseSelectedObjectChanged() => Application.Instance.Invoke(() => SelectedObjectChanged?.Invoke());

		private void RaiseTabsUpdateRequested() => Application.Instance.Invoke(() => TabsUpdateRequested?.Invoke());
	}
}
