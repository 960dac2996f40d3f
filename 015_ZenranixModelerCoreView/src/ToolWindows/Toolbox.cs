/*
 * Shows one of three controls chosen by the view model's Mode: a label for Empty or ReadOnly, one
 * tree for Tree, or a tab control of trees for Tabs. Rebuild runs at construction and on each
 * ContentChanged. Tab pages are reused by position, and each page's tree is filled lazily when it
 * first becomes selected. Dragging from any tree creates an object from the selected tool and
 * starts a move drag.
 */
using System;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core.Gui;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class Toolbox : ToolWindowControl
	{
		private readonly ToolboxViewModel viewModel;
		private readonly IDragDropHelper dragDropHelper;
		private readonly ToolboxLabel labelContent;
		private readonly Tree<IToolboxElement> treeContent;
		private readonly ToolboxTabControl tabContent;

		public Toolbox([NotNull] ToolboxViewModel viewModel, IDragDropHelper dragDropHelper)
		{
			// Subscribing before the first Rebuild means later content changes are handled too.
			this.viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
			viewModel.ContentChanged += Rebuild;
			this.dragDropHelper = dragDropHelper;
			labelContent = CreateLabel();
			treeContent = CreateTree();
			tabContent = CreateTabControl();
			Rebuild();
		}
		
		private void Rebuild()
		{
			// Content is detached only when the mode needs a different control; otherwise the
			// current control is updated in place.
			if (Content != null && MustSwitchContentControl())
			{
				DetachContent();
			}
			switch (viewModel.Mode)
			{
				case ToolboxMode.Empty:
					labelContent.Text = "No tools available";
					Content = labelContent;
					break;
				case ToolboxMode.ReadOnly:
					labelContent.Text = "The current document is not editable";
					Content = labelContent;
					break;
				case ToolboxMode.Tree:
					treeContent.ViewModel.FilterText = null;
					// Single throws unless exactly one tab view model exists in Tree mode.
					treeContent.ViewModel.Nodes = viewModel.TabViewModels.Single().Nodes;
					Content = treeContent;
					break;
				case ToolboxMode.Tabs:
					// Surplus pages are removed from the end, so the pages left line up with view
					// models by index.
					while (tabContent.Pages.Count > viewModel.TabViewModels.Count)
					{
						RemoveTabPage(tabContent, tabContent.Pages.Last());
					}
					for (var index = 0; index < viewModel.TabViewModels.Count; index++)
					{
						var tabViewModel = viewModel.TabViewModels[index];
						if (tabContent.Pages.Count <= index)
						{
							AddTabPage(tabContent, tabViewModel);
						}
						var tabPage = tabContent.Pages[index];
						tabPage.Text = tabViewModel.Caption;
						// A reused page gets the new view model, whose IsInitialized is false, so
						// InitializeTreeControl loads its nodes afresh.
						tabPage.Tag = tabViewModel;
					}
					InitializeTreeControl(tabContent.SelectedPage);
					Content = tabContent;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Compares the control the mode needs with the one shown; Empty and ReadOnly share the
		/// label.
		/// </summary>
		private bool MustSwitchContentControl() => viewModel.Mode switch
		{
			ToolboxMode.Empty or ToolboxMode.ReadOnly => Content != labelContent,
			ToolboxMode.Tree => Content != treeContent,
			ToolboxMode.Tabs => Content != tabContent,
			_ => throw new ArgumentOutOfRangeException()
		};
		
		/// <summary>
		/// Besides emptying the parent, this clears the label text and every tree's nodes, so
		/// controls that are hidden keep no old content.
		/// </summary>
		private void DetachContent()
		{
			Content.Parent.RemoveAll();
			labelContent.Text = "";
			treeContent.ViewModel.Nodes = Enumerable.Empty<INode<IToolboxElement>>();
			foreach (var page in tabContent.Pages)
			{
				((Tree<IToolboxElement>)page.Content).ViewModel.Nodes = Enumerable.Empty<INode<IToolboxElement>>();
			}
		}

		private static ToolboxLabel CreateLabel() => new ToolboxLabel();

		private Tree<IToolboxElement> CreateTree()
		{
			var tree = new Tree<IToolboxElement>(new TreeViewModel<IToolboxElement>
			{
				ShowToolbarLabels = true
			});
			tree.BeginDragDrop += OnBeginDragDrop;
			return tree;
		}

		private ToolboxTabControl CreateTabControl()
		{
			var tabControl = new ToolboxTabControl();
			tabControl.SelectedIndexChanged += OnActiveTabPageChanged;
			return tabControl;
		}

		private void AddTabPage(ToolboxTabControl tabControl, ToolboxTabViewModel tabViewModel)
		{
			// Tag must be set before the page is added, since adding selects a page and fires
			// SelectedIndexChanged, which reads the Tag.
			var tabPage = new ToolboxTabPage
			{
				Content = CreateTree(),
				Text = tabViewModel.Caption,
				ID = tabViewModel.Caption,
				Tag = tabViewModel
			};
			tabControl.Pages.Add(tabPage);
		}

		private void RemoveTabPage(ToolboxTabControl tabControl, ToolboxTabPage tabPage)
		{
			((Tree<IToolboxElement>)tabPage.Content).BeginDragDrop -= OnBeginDragDrop;
			tabControl.Pages.Remove(tabPage);
		}

		private void OnActiveTabPageChanged() => InitializeTreeControl(tabContent.SelectedPage);

		/// <summary>
		/// Nodes are assigned only once per tab view model; the filter is reset on every call.
		/// </summary>
		private static void InitializeTreeControl(ToolboxTabPage tabPage)
		{
			var tree = (Tree<IToolboxElement>)tabPage.Content;
			var tabViewModel = (ToolboxTabViewModel)tabPage.Tag;
			if (!tabViewModel.IsInitialized)
			{
				tree.ViewModel.Nodes = tabViewModel.Nodes;
				tabViewModel.IsInitialized = true;
			}
			tree.ViewModel.FilterText = null;
		}
		
		private void OnBeginDragDrop(object sender, TreeMouseEventArgs<IToolboxElement> e)
		{
			Tree<IToolboxElement> activeTreeControl;
			// In Tree mode Content is the lone tree; otherwise the selected page's tree is used.
			if (viewModel.Mode == ToolboxMode.Tree)
			{
				activeTreeControl = (Tree<IToolboxElement>)Content;
			}
			else
			{
				activeTreeControl = (Tree<IToolboxElement>)(((ToolboxTabControl)Content).SelectedPage?.Content);
			}
			var tool = activeTreeControl?.ViewModel.SelectedNode?.Object as ToolboxTool;
			// If no tool node is selected, a null object is still passed to StartDragDrop.
			var toolObject = tool?.CreateObject();
			dragDropHelper.StartDragDrop(this, toolObject, DragEffects.Move);
			e.Handled = true;
		}

		private class ToolboxLabel : Panel
		{
			private readonly Label label;

			public ToolboxLabel()
			{
				label = new Label
				{
					Style = "ToolWindowDisabledLabelStyle"
				};
				Content = label;
				Style = "ToolWindowDisabledPanelStyle";
			}
			
			public string Text
			{
				get => label.Text;
				set => label.Text = value;
			}
		}
	}
}
