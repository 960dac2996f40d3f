/*
 * Keeps the selection in a tabbed editor in step with the selection in its embedded web page, in
 * both directions. Editor changes are turned into object IDs by the resolver and posted to the
 * page as "selectionChanged" on the GUI thread. IDs arriving from the page are resolved back into
 * objects and set on the editor selection. The browserSelection field holds the last ID set
 * exchanged either way, so an echo of the same set is dropped instead of bouncing back. The
 * constructor subscribes to three events and pushes the initial selection, and Dispose
 * unsubscribes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.WebBrowser;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebEditors.Common;
using Zenranix.Modeler.WebEditors.Model;
using Zenranix.Modeler.WebEditors.Utility;

namespace Zenranix.Modeler.WebEditors
{
	public class WebEditorSelectionHandler : IDisposable
	{
		private readonly ITabbedWebEditor editor;
		private readonly IWebEditorControl webEditor;
		private readonly IWebEditorObjectResolver objectResolver;
		private readonly IGuiThreadExecutor guiThreadExecutor;

		// Prevent an infinite loop between two selection changes
		private IReadOnlyCollection<Guid> browserSelection = Array.Empty<Guid>();

		public WebEditorSelectionHandler(ITabbedWebEditor editor, IWebEditorControl webEditor, IWebEditorObjectResolver objectResolver, IGuiThreadExecutor guiThreadExecutor)
		{
			this.editor = editor;
			this.webEditor = webEditor;
			this.objectResolver = objectResolver;
			this.guiThreadExecutor = guiThreadExecutor;

			this.editor.SelectedObjectChanged += OnSelectionChanged;
			this.webEditor.Message += OnWebMessage;
			this.webEditor.Reload += OnWebReload;

			OnSelectionChanged();
		}

		private IReadOnlyCollection<Guid> GetSelectionIds()
		{
			return objectResolver.GetIDs(editor.Selection.Objects);
		}

		private void OnSelectionChanged()
		{
			IReadOnlyCollection<Guid> newSelectionIds = GetSelectionIds();

			// The comparison ignores order. For example, if the page last reported {A,B} and the
			// editor now holds {B,A}, nothing is posted.
			if (newSelectionIds.UnorderedEquals(browserSelection))
			{
				// Avoid two-way messaging; no changes to selection occurred
				return;
			}
			browserSelection = newSelectionIds;

			// The page receives the payload {selectionIds:[...]}.
			guiThreadExecutor.Execute(() => webEditor.PostMessage("selectionChanged", new { selectionIds = newSelectionIds }));
		}

		private void OnWebMessage(object sender, WebBrowserMessageEventArgs args)
		{
            switch (args.Message)
            {
                case "selectionChanged":
                    // Missing or unparseable IDs are ignored, and the editor selection stays as it
                    // was.
                    if (JsonNodeUtils.TryParseGuids(args.Data["selectionIds"], out var selectionIds))
                    {
                        SetBrowserSelection(selectionIds);
                    }
                    break;
                case "editProperties":
                    // This applies only in neutral mode. The element is selected first so that
                    // GetSingle returns it, and then its properties open only if the editor allows
                    // editing them.
                    if (editor.IsInNeutralMode && JsonNodeUtils.TryParseGuid(args.Data["elementId"], out var elementId))
                    {
                        SetBrowserSelection(new[] { elementId });

                        var selectedObject = editor.Selection.GetSingle();
                        if (selectedObject != null && editor.CanEditProperties(selectedObject))
                        {
                            editor.EditProperties(selectedObject);
                        }
                    }
                    break;
                case "contextMenu":
                    if (editor.IsInNeutralMode && JsonNodeUtils.TryParseGuids(args.Data["selectionIds"], out var contextMenuSelectionIds))
                    {
                        SetBrowserSelection(contextMenuSelectionIds);
                        // If the location is absent or fails to parse, null is passed to
                        // ShowContextMenu.
                        Location? location = JsonNodeUtils.TryParseLocation(args.Data["location"], out var objStr) ? objStr : null;
                        editor.ShowContextMenu(location);
                    }

                    break;
            }
        }

        private void OnWebReload(object sender, EventArgs e)
		{
			// Don't transmit what happened before the reload; it's not relevant
			browserSelection = Array.Empty<Guid>();

			// Trigger sending the state down again
			OnSelectionChanged();
		}

		private void SetBrowserSelection(IReadOnlyCollection<Guid> elementIds)
		{
			// Prevent reentrancy
			var currentSelection = GetSelectionIds();
			// If the editor already holds these IDs, the method returns without touching the
			// editor selection.
			if (currentSelection.UnorderedEquals(elementIds))
			{
				return;
			}

			// browserSelection is recorded before SetMany. If SetMany raises
			// SelectedObjectChanged, OnSelectionChanged then finds equal IDs and does not post
			// them back. ToArray snapshots the caller's collection.
			browserSelection = elementIds.ToArray();
			editor.Selection.SetMany(objectResolver.Resolve(elementIds));
		}
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			// Unsubscribing stops this handler from reacting to either control after disposal.
			this.webEditor.Reload -= OnWebReload;
			this.webEditor.Message -= OnWebMessage;
			this.editor.SelectedObjectChanged -= OnSelectionChanged;
		}
	}
}
