/*
 * Shows the variables of the selected paused microflow as a lazily loaded tree with name, type and
 * value columns. Each time the debugger UI reports a new selection, the control replaces the
 * tree's model with a new VariablesTreeModel for that pause's debug event. The model lists the
 * event's variables at the root and, on first expansion, fetches object and list contents from the
 * controller in the background. Until a fetch completes it shows a placeholder row; afterwards a
 * structure-change event makes the tree ask again. Double-clicking a simple value opens a
 * read-only dialog with its full text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Microflows.Debugger
{
	/// <summary>
	/// Built with no arguments, so it resolves the controller and the debugger UI from the service
	/// locator.
	/// </summary>
	public class VariablesControl : ModelerDockControl, IVariablesControl
	{
		private readonly IDebuggerController debuggerController;
		private readonly IDebuggerUI debuggerUI;

		private IContainer components;
		private TreeViewAdv trvVariables;
		private TreeColumn colName;
		private TreeColumn colType;
		private TreeColumn colValue;
		private NodeIcon nodeIcon;
		private NodeTextBox nodeName;
		private NodeTextBox nodeType;
		private NodeTextBox nodeValue;

		public VariablesControl()
		{
			this.InitializeComponent();

			debuggerController = DIContainer.ServiceLocator.Resolve<IDebuggerController>();
			debuggerUI = DIContainer.ServiceLocator.Resolve<IDebuggerUI>();

			debuggerUI.OnSelectedPausedMicroflowChanged += DebuggerControlOnSelectedPausedMicroflowChanged;
		}

		/// <summary>
		/// Each selection change drops the previous model, including any members already fetched,
		/// and starts again.
		/// </summary>
		private void DebuggerControlOnSelectedPausedMicroflowChanged(PausedMicroflow pausedMicroflow)
		{
			trvVariables.Model = new VariablesTreeModel(
				debuggerController, pausedMicroflow.Apply(p => p.DebugEvent));
		}

		private void trvVariables_NodeMouseDoubleClick(object sender, TreeNodeAdvMouseEventArgs e)
		{
			// Only SimpleValue rows open the dialog, and it shows FullValue rather than the Value
			// column's text.
			var node = e.Node.Tag as SimpleValue;
			if (node != null)
			{
				var form = new ShowValueForm(node.FullValue);
				form.ShowDialog();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Read-only dialog: no OK button, a Close button instead of Cancel, a fixed 800x600 size,
		/// and a resizable 20-line text box bound only through a getter.
		/// </summary>
		private class ShowValueForm : FormObject
		{
			public ShowValueForm(string value)
			{
				Value = value;
			}

			public void ShowDialog()
			{
				using (var frm = new UIFrameworkForm(
					"Value",
					this,
					new PropertiesFormConfig
					{
						ShowOKButton = false,
						CancelCaption = "Close"
					},
					640))
				{
					frm.Width = 800;
					frm.Height = 600;

					frm.ShowDialog();
				}
			}

			private string Value { get; set; }

			public override void CollectControls(FormSpec form)
			{
				form.ControlMargin = 64;
				form.AddMultilineTextBox("Value", 20)
					.Get(() => Value)
					.Resizable(true);
			}
		}

		private void InitializeComponent()
		{
			this.trvVariables = new TreeViewAdv();
			this.colName = new TreeColumn();
			this.colType = new TreeColumn();
			this.colValue = new TreeColumn();
			this.nodeIcon = new NodeIcon();
			this.nodeName = new NodeTextBox();
			this.nodeType = new NodeTextBox();
			this.nodeValue = new NodeTextBox();
			this.SuspendLayout();

			this.trvVariables.AsyncExpanding = true;
			this.trvVariables.BackColor = System.Drawing.SystemColors.Window;
			this.trvVariables.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.trvVariables.Columns.Add(this.colName);
			this.trvVariables.Columns.Add(this.colType);
			this.trvVariables.Columns.Add(this.colValue);
			this.trvVariables.DefaultToolTipProvider = null;
			this.trvVariables.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trvVariables.DragDropMarkColor = System.Drawing.Color.Black;
			this.trvVariables.FullRowSelect = true;
			this.trvVariables.LineColor = System.Drawing.SystemColors.ControlDark;
			this.trvVariables.LoadOnDemand = true;
			this.trvVariables.Location = new System.Drawing.Point(0, 0);
			this.trvVariables.Model = null;
			this.trvVariables.Name = "trvVariables";
			this.trvVariables.NodeControls.Add(this.nodeIcon);
			this.trvVariables.NodeControls.Add(this.nodeName);
			this.trvVariables.NodeControls.Add(this.nodeType);
			this.trvVariables.NodeControls.Add(this.nodeValue);
			this.trvVariables.SelectedNode = null;
			this.trvVariables.ShowNodeToolTips = true;
			this.trvVariables.Size = new System.Drawing.Size(577, 667);
			this.trvVariables.TabIndex = 0;
			this.trvVariables.Text = "treeView";
			this.trvVariables.UseColumns = true;
			this.trvVariables.NodeMouseDoubleClick += trvVariables_NodeMouseDoubleClick;
			// 
			// colName
			// 
			this.colName.Header = "Name";
			this.colName.SortOrder = System.Windows.Forms.SortOrder.None;
			this.colName.TooltipText = null;
			this.colName.Width = 160;
			// 
			// colType
			// 
			this.colType.Header = "Type";
			this.colType.SortOrder = System.Windows.Forms.SortOrder.None;
			this.colType.TooltipText = null;
			this.colType.Width = 160;
			// 
			// colValue
			// 
			this.colValue.Header = "Value";
			this.colValue.SortOrder = System.Windows.Forms.SortOrder.None;
			this.colValue.TooltipText = null;
			this.colValue.Width = 320;
			// 
			// nodeIcon
			// 
			this.nodeIcon.DataPropertyName = "Icon";
			this.nodeIcon.LeftMargin = 1;
			this.nodeIcon.ParentColumn = this.colName;
			// 
			// nodeName
			// 
			this.nodeName.DataPropertyName = "Name";
			this.nodeName.EditEnabled = false;
			this.nodeName.IncrementalSearchEnabled = true;
			this.nodeName.LeftMargin = 3;
			this.nodeName.ParentColumn = this.colName;
			this.nodeName.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// nodeType
			// 
			this.nodeType.DataPropertyName = "TypeName";
			this.nodeType.EditEnabled = false;
			this.nodeType.IncrementalSearchEnabled = true;
			this.nodeType.LeftMargin = 3;
			this.nodeType.ParentColumn = this.colType;
			this.nodeType.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// nodeValue
			// 
			this.nodeValue.DataPropertyName = "Value";
			this.nodeValue.EditEnabled = false;
			this.nodeValue.IncrementalSearchEnabled = true;
			this.nodeValue.LeftMargin = 3;
			this.nodeValue.ParentColumn = this.colValue;
			this.nodeValue.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.trvVariables);
			this.Name = nameof(VariablesControl);
			this.Size = new System.Drawing.Size(577, 667);
			this.ResumeLayout(false);
		}
	}

	internal class VariablesTreeModel : TreeModelBase
	{
		private readonly IDebuggerController debuggerController;
		private readonly IDebugEvent debugEvent;

		public VariablesTreeModel(IDebuggerController debuggerController, IDebugEvent debugEvent)
		{
			this.debuggerController = debuggerController;
			this.debugEvent = debugEvent;
		}

		/// <summary>
		/// Children are chosen by path. The empty path returns the event's variables, and nodes
		/// whose Members or Objects are already loaded return them. An unloaded object or list at
		/// depth 1, or an object at depth 2, starts a fetch and returns a single placeholder row.
		/// Anything else returns null.
		/// </summary>
		public override IEnumerable GetChildren(TreePath treePath)
		{
			// Without tree path always show debug event variables
			if (treePath.IsEmpty())
			{
				return debugEvent.Apply(e => e.GetVariables());
			}

			// Expand object variables
			var objectValue = treePath.LastNode as ObjectValue;
			if (objectValue?.Members != null)
			{
				return objectValue.Members;
			}

			// Expand list variables
			var listValue = treePath.LastNode as ListValue;
			if (listValue?.Objects != null)
			{
				return listValue.Objects;
			}

			// Retrieve object in object variable
			if (treePath.FullPath.Length == 1 && objectValue != null)
			{
				BackgroundUtil.Do(
					() => debuggerController.GetObject(debugEvent.DebugId, objectValue.Name),
					result =>
					{
						// Non-simple members are dropped. Setting Members before raising
						// OnStructureChanged makes the tree's re-query take the loaded-members
						// branch.
						objectValue.Members = result.Object.GetMembers().OfType<SimpleValue>().ToList();
						OnStructureChanged(new TreePathEventArgs(treePath));
					},
					e => HandleError(e, "object variable '" + objectValue.Name + "'"));
				return GetRetrievingValue();
			}

			// Retrieve objects in list variable
			if (treePath.FullPath.Length == 1 && listValue != null)
			{
				BackgroundUtil.Do(
					() => debuggerController.GetList(debugEvent.DebugId, listValue.Name),
					result =>
					{
						listValue.Objects = result.GetObjects().ToList();
						OnStructureChanged(new TreePathEventArgs(treePath));
					},
					e => HandleError(e, "list variable '" + listValue.Name + "'"));
				return GetRetrievingValue();
			}

			// Retrieve object at index in list variable
			if (treePath.FullPath.Length == 2 && objectValue != null)
			{
				// The first path node is the list variable whose Name the controller uses. Index
				// is zero-based, as the error text adds one: index 2 is reported as object 3.
				var otherListValue = (ListValue) treePath.FullPath[0];
				BackgroundUtil.Do(
					() => debuggerController.GetObjectFromList(debugEvent.DebugId, otherListValue.Name, objectValue.Index),
					result =>
					{
						objectValue.Members = result.Object.GetMembers().OfType<SimpleValue>().ToList();
						OnStructureChanged(new TreePathEventArgs(treePath));
					},
					e => HandleError(e, "object " + (objectValue.Index + 1) + " in list variable '" + otherListValue.Name + "'"));
				return GetRetrievingValue();
			}

			return null;
		}

		/// <summary>
		/// NotConnected failures are silently ignored; any other failure shows an error dialog
		/// naming the item.
		/// </summary>
		private static void HandleError(Exception exception, string what)
		{
			var debuggerException = exception as DebuggerException;
			if (debuggerException != null && debuggerException.Type == DebuggerExceptionType.NotConnected)
			{
				return;
			}

			Dialogs.ErrorTopLevel(
					"An error occurred while retrieving information for " + what + ".",
					exception.ToString());
		}

		/// <summary>
		/// A single SimpleValue row of type Other; being a SimpleValue, it also counts as a leaf.
		/// </summary>
		private static IEnumerable GetRetrievingValue()
		{
			return new SimpleValue(SimpleValueType.Other, "(retrieving...)", "", "", null).Singleton();
		}

		/// <summary>
		/// Only SimpleValue nodes are leaves, so object and list nodes can always be expanded,
		/// which calls GetChildren.
		/// </summary>
		public override bool IsLeaf(TreePath treePath)
		{
			return treePath.LastNode is SimpleValue;
		}
	}
}
