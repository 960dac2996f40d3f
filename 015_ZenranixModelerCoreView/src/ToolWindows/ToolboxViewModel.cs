/*
 * Rebuilds the toolbox tabs from the active editor's tools. This happens whenever the active
 * editor changes or the current editor raises ToolsChanged. Mode tells the view whether to show
 * nothing, a read-only state, one tree or several tabs. After each rebuild, ContentChanged is
 * raised through Application.Invoke so listeners run on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class ToolboxViewModel : ToolWindowContentViewModelBase
	{
		public ToolboxMode Mode { get; private set; }

		public IList<ToolboxTabViewModel> TabViewModels { get; }

		private readonly ITabbedEditorManager tabbedEditorManager;
		private ITabbedEditor? currentEditor;

		public ToolboxViewModel(ITabbedEditorManager tabbedEditorManager)
		{
			this.tabbedEditorManager = tabbedEditorManager;
			TabViewModels = new List<ToolboxTabViewModel>();

			tabbedEditorManager.ActiveEditorChanged += OnActiveEditorChanged;
		}

		private void OnActiveEditorChanged(ITabbedEditor? newEditor)
		{
			// The old editor is unhooked, so only the current editor's ToolsChanged triggers a
			// rebuild.
			if (currentEditor != null)
			{
				currentEditor.ToolsChanged -= UpdateToolbox;
			}

			if (newEditor != null)
			{
				newEditor.ToolsChanged += UpdateToolbox;
			}

			currentEditor = newEditor;

			UpdateToolbox();
		}

		public event Action? ContentChanged;

		private void UpdateToolbox()
		{
			// This checks the manager's ActiveEditor rather than currentEditor. While it is
			// dragging, nothing is rebuilt or raised, and the toolbox stays as it was until a
			// later change event.
			if (tabbedEditorManager.ActiveEditor?.IsDragging ?? false)
			{
				return;
			}

			UpdateViewModels();

			if (ContentChanged != null)
			{
				Eto.Forms.Application.Instance.Invoke(ContentChanged);
			}
		}

		private void UpdateViewModels()
		{
			// Cleared first so that the Empty and ReadOnly cases leave no stale tabs.
			TabViewModels.Clear();

			if (currentEditor == null)
			{
				Mode = ToolboxMode.Empty;
				return;
			}

			if (currentEditor.IsReadonly)
			{
				Mode = ToolboxMode.ReadOnly;
				return;
			}

			// GetTools may return null. ToList enumerates once, so the count check and the Select
			// see the same tabs.
			var toolboxTabs = currentEditor.GetTools()?.ToList();

			if (toolboxTabs == null || !toolboxTabs.Any())
			{
				Mode = ToolboxMode.Empty;
				return;
			}

			TabViewModels.AddRange(toolboxTabs.Select(
				tab => new ToolboxTabViewModel(tab.Caption, GetNodes(tab.Categories))));

			// One tab gives Tree and two or more give Tabs (the modes the Toolbox view reads); zero
			// was already turned into Empty above.
			Mode = toolboxTabs.Count == 1 ? ToolboxMode.Tree : ToolboxMode.Tabs;
		}

		/// <summary>
		/// Builds a two-level tree: one expanded node per category, holding a draggable node per
		/// tool. A tool without an icon gets the wrench icon. For example, categories with 3 and 1
		/// tools give two roots with 3 and 1 children.
		/// </summary>
		private static IEnumerable<INode<IToolboxElement>> GetNodes(IEnumerable<ToolboxCategory> categories)
		{
			var nodes = new List<INode<IToolboxElement>>();
			foreach (var category in categories)
			{
				var categoryNode = new Zenranix.Modeler.Controls.Tree.Node<IToolboxElement>(category, category.Caption, null)
				{
					InitiallyExpanded = true
				};
				foreach (var tool in category.Tools)
				{
					categoryNode.Add(new Zenranix.Modeler.Controls.Tree.Node<IToolboxElement>(tool, tool.Caption, tool.Icon ?? EtoIcons.Wrench,
						isDraggable: true));
				}

				nodes.Add(categoryNode);
			}

			return nodes;
		}
	}
}
