/*
 * Docked panel that lists the variables of the selected paused microflow in a tree with Name, Type
 * and Value columns. Init resolves the debugger UI and controller from the service locator and
 * subscribes to changes of the selected paused microflow. Each change replaces the tree's model
 * with a new VariablesTreeModel. Double-clicking a simple value opens its full text in a separate
 * dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Debugger
{
	public class VariablesControl : ModelerDockControl
	{
		private IDebuggerUI debuggerUI;
		private IDebuggerController debuggerController;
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
		}

		public override void Init(IDockControlContainer container)
		{
			base.Init(container);
			// The built debugger (015's DebuggerUI over the debugger controller) in place of the main form's debugger control,
			// which nothing sets.
			this.debuggerUI = Utility.DIContainer.ServiceLocator.Resolve<IDebuggerUI>();
			this.debuggerController = Utility.DIContainer.ServiceLocator.Resolve<IDebuggerController>();
			this.debuggerUI.OnSelectedPausedMicroflowChanged += this.DebuggerControlOnActivePausedMicroflowChanged;
		}

		private void DebuggerControlOnActivePausedMicroflowChanged(PausedMicroflow pausedMicroflow)
		{
			// Each selection builds a new model bound to the controller, so later child lookups
			// use the debug ID of the newly selected event.
			this.trvVariables.Model = new VariablesTreeModel(this.debuggerController,
				pausedMicroflow.Apply(p => p.DebugEvent));
		}

		private void trvVariables_NodeMouseDoubleClick(object sender, TreeNodeAdvMouseEventArgs e)
		{
			// Only SimpleValue nodes open the dialog. It shows FullValue, whereas the Value column
			// trims its text with an ellipsis when it is too wide.
			var value = e.Node.Tag as SimpleValue;
			if (value != null)
				new ShowValueForm(value.FullValue).ShowDialog();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// LoadOnDemand with AsyncExpanding makes the tree ask the model for children only when a
		/// node is expanded, which is when VariablesTreeModel starts its background fetches. Each
		/// node control's DataPropertyName names the property it reads from the node object: Icon,
		/// Name, TypeName and Value.
		/// </summary>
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
			// 
			// trvVariables
			// 
			this.trvVariables.AsyncExpanding = true;
			this.trvVariables.BackColor = SystemColors.Window;
			this.trvVariables.BorderStyle = BorderStyle.None;
			this.trvVariables.Columns.Add(this.colName);
			this.trvVariables.Columns.Add(this.colType);
			this.trvVariables.Columns.Add(this.colValue);
			this.trvVariables.DefaultToolTipProvider = null;
			this.trvVariables.Dock = DockStyle.Fill;
			this.trvVariables.DragDropMarkColor = Color.Black;
			this.trvVariables.FullRowSelect = true;
			this.trvVariables.LineColor = SystemColors.ControlDark;
			this.trvVariables.LoadOnDemand = true;
			this.trvVariables.Location = new Point(0, 0);
			this.trvVariables.Model = null;
			this.trvVariables.Name = "trvVariables";
			this.trvVariables.NodeControls.Add(this.nodeIcon);
			this.trvVariables.NodeControls.Add(this.nodeName);
			this.trvVariables.NodeControls.Add(this.nodeType);
			this.trvVariables.NodeControls.Add(this.nodeValue);
			this.trvVariables.SelectedNode = null;
			this.trvVariables.ShowNodeToolTips = true;
			this.trvVariables.Size = new Size(577, 667);
			this.trvVariables.TabIndex = 0;
			this.trvVariables.Text = "treeView";
			this.trvVariables.UseColumns = true;
			this.trvVariables.NodeMouseDoubleClick += this.trvVariables_NodeMouseDoubleClick;
			// 
			// colName
			// 
			this.colName.Header = "Name";
			this.colName.SortOrder = SortOrder.None;
			this.colName.TooltipText = null;
			this.colName.Width = 160;
			// 
			// colType
			// 
			this.colType.Header = "Type";
			this.colType.SortOrder = SortOrder.None;
			this.colType.TooltipText = null;
			this.colType.Width = 160;
			// 
			// colValue
			// 
			this.colValue.Header = "Value";
			this.colValue.SortOrder = SortOrder.None;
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
			this.nodeName.Trimming = StringTrimming.EllipsisCharacter;
			// 
			// nodeType
			// 
			this.nodeType.DataPropertyName = "TypeName";
			this.nodeType.EditEnabled = false;
			this.nodeType.IncrementalSearchEnabled = true;
			this.nodeType.LeftMargin = 3;
			this.nodeType.ParentColumn = this.colType;
			this.nodeType.Trimming = StringTrimming.EllipsisCharacter;
			// 
			// nodeValue
			// 
			this.nodeValue.DataPropertyName = "Value";
			this.nodeValue.EditEnabled = false;
			this.nodeValue.IncrementalSearchEnabled = true;
			this.nodeValue.LeftMargin = 3;
			this.nodeValue.ParentColumn = this.colValue;
			this.nodeValue.Trimming = StringTrimming.EllipsisCharacter;
			// 
			// VariablesControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.trvVariables);
			this.Name = "VariablesControl";
			this.Size = new Size(577, 667);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Modal viewer for a single value, with the OK button hidden and Cancel relabelled Close.
		/// </summary>
		private class ShowValueForm : FormObject
		{
			public ShowValueForm(string value)
			{
				this.Value = value;
			}

			public void ShowDialog()
			{
				var config = new PropertiesFormConfig();
				config.ShowOKButton = false;
				config.CancelCaption = "Close";
				new FormSpecFromFormObjectAndConfig(this, "Value", config, 800).ShowDialog();
			}

			private string Value { get; set; }

			public override void CollectControls(FormSpec form)
			{
				form.ControlMargin = 64;

				form.AddMultilineTextBox("Value", 20, null, true, true)
					.Get(() => this.Value)
					.Resizable();
			}
		}
	}
}
