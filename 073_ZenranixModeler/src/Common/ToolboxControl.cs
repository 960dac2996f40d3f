/*
 * Dockable panel that shows the active editor's tools and rebuilds whenever the editor changes or
 * raises ToolsChanged. Each rebuild runs on the GUI thread and swaps the panel's single child
 * between a placeholder label, one tree, or a tab control with one tree per tab. Dragging a tool
 * node from any tree yields the object created by that tool.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;
using IContainer = System.ComponentModel.IContainer;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.Common {
	public class ToolboxControl : ModelerDockControl
	{
		private static readonly Image defaultToolImage = Zenranix.Modeler.Theming.Icons.Wrench;
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private ITabbedEditor currentEditor;
		private IContainer components;
		/// <summary>
		/// Designer-added placeholder that gives the first rebuild a Controls[0] to replace.
		/// </summary>
		private GroupBox dummyGroupBox;

		public ToolboxControl()
		{
			InitializeComponent();
			// When the core is not initialized, the service lookup and first rebuild are skipped,
			// leaving the placeholder shown.
			if(!ModelerCore.IsInitialized)
				return;
			guiThreadExecutor = ServiceLocator.Resolve<IGuiThreadExecutor>();
			Rebuild();
		}

		protected override void ActiveEditorChanged(ITabbedEditor newEditor)
		{
			if(currentEditor != null)
				currentEditor.ToolsChanged -= Rebuild;
			
			if(newEditor != null)
				newEditor.ToolsChanged += Rebuild;
			
			currentEditor = newEditor;
			Rebuild();
		}

		public void Rebuild()
		{
			guiThreadExecutor.Execute(UpdateGui);
		}

		private void UpdateGui()
		{
			SuspendLayout();

			// Null means no editor or no tools; an empty list falls to the tab branch and yields a
			// tab control with no pages.
			var data = currentEditor?.GetTools()?.ToList();

			var myChild = Controls[0];
			if(data == null)
			{
				// no editor or no data -> no tools available
				if(!(myChild is Label))
				{
					// Disposing the old child removes it from Controls, so the added control
					// becomes Controls[0] again.
					myChild.Dispose();
					Controls.Add(new Label
					{
						Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
						Location = new Point(15, 15),
						Size = new Size(ClientSize.Width - 30, ClientSize.Height - 30),
						Text = "No tools available",
						TextAlign = ContentAlignment.TopCenter,
					});
				}
			}
			else if(data.Count == 1)
			{
				// one tab -> only a tree (no tabcontrol)
				if(!(myChild is Tree))
				{
					myChild.Dispose();
					Controls.Add(CreateTree());
				}

				((Tree)Controls[0]).BuildTree(GetNodes(data[0].Categories));
			}
			else
			{
				// The tab control is kept only if its page captions equal the tab captions in
				// order; e.g. pages Shapes, Links against tabs Links, Shapes forces a new one. The
				// trees are refilled either way.
				if(!(myChild is TabControl tc && tc.TabPages.OfType<TabPage>().Select(p => p.Text).SequenceEqual(data.Select(t => (string)t.Caption))))
				{
					myChild.Dispose();
					var theTabControl = new TabControl { Dock = DockStyle.Fill };
					foreach(var tab in data)
					{
						var tabPage = new TabPage(tab.Caption);
						tabPage.Controls.Add(CreateTree());
						theTabControl.TabPages.Add(tabPage);
					}
					Controls.Add(theTabControl);
				}
				for(var i = 0; i < data.Count; i++)
				{
					((Tree)((TabControl)Controls[0]).TabPages[i].Controls[0]).BuildTree(GetNodes(data[i].Categories));
				}
			}
			ResumeLayout(true);
		}

		private Tree CreateTree()
		{
			var theTree = new Tree
			{
				Dock = DockStyle.Fill,
				ShowLines = false,
				RootIsSorted = false,
			};
			theTree.StartDragNode += TreeOnStartDragNode;
			return theTree;
		}

		private static List<Node> GetNodes(IEnumerable<ToolboxCategory> categories)
		{
			var categoryNodes = new List<Node>();
			foreach(var c in categories)
			{
				var cNode = new Node(c, c.Caption, null) {InitiallyExpanded = true};
				foreach(var t in c.Tools)
					cNode.Add(new Node(t, t.Caption, t.LegacyIcon ?? defaultToolImage, true, true, null, false));
				categoryNodes.Add(cNode);
			}
			return categoryNodes;
		}
		private void TreeOnStartDragNode(object sender, StartDragNodeEventArgs eventArgs)
		{
			var tool = (ToolboxTool)eventArgs.Node.Object;
			eventArgs.DragObject = tool.CreateObject();
		}

		private void OnToolboxSizeChanged(object sender, EventArgs e)
		{
			if(Controls[0] is Label label)
			{
				// Keeps the label's 15-pixel margin on each side.
				label.Width = Width - 30;
			}
		}

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		///
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// 		
		private void InitializeComponent()
		{
			dummyGroupBox = new GroupBox();
			SuspendLayout();
			// 
			// dummyGroupBox
			// 
			dummyGroupBox.Location = new Point(148, 257);
			dummyGroupBox.Name = "dummyGroupBox";
			dummyGroupBox.Size = new Size(200, 100);
			dummyGroupBox.TabIndex = 0;
			dummyGroupBox.TabStop = false;
			dummyGroupBox.Text = "Sentinel panel";
			// 
			// ToolboxControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(dummyGroupBox);
			Name = "ToolboxControl";
			Size = new Size(492, 510);
			SizeChanged += OnToolboxSizeChanged;
			ResumeLayout(false);
		}
		#endregion
    }
}
