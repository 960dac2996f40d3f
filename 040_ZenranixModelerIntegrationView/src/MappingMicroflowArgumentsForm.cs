/*
 * Dialog that lists mapping argument items as check boxes in a flat tree. The caller passes the
 * items and shows the dialog, then reads CheckedArguments, which filters that same list by the
 * IsChecked state the check boxes toggle.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	public class MappingMicroflowArgumentsForm : ModelerForm
	{
		/// <summary>
		/// Only the root path has children, the argument list itself, and every other path is a
		/// leaf, so the tree never nests.
		/// </summary>
		private class ArgumentsModel : TreeModelBase
		{
			private readonly IList<IMappingArgumentItem> arguments;

			public ArgumentsModel(IList<IMappingArgumentItem> arguments)
			{
				this.arguments = arguments;
			}

			public override IEnumerable GetChildren(TreePath treePath)
			{
				return treePath.IsEmpty() ? arguments : null;
			}

		    public override bool IsLeaf(TreePath treePath)
		    {
		        return !treePath.IsEmpty();
		    }
		}

		private readonly IList<IMappingArgumentItem> arguments;

		private IContainer components;
		private TreeViewAdv trvArguments;
		private NodeCheckBox nodeIsChecked;
		private NodeTextBox nodeCaption;
		private Label label1;
		private Button btnOK;
		private Button btnCancel;

		public MappingMicroflowArgumentsForm(bool isImport, IList<IMappingArgumentItem> arguments)
		{
			this.arguments = arguments;

			InitializeComponent();

			// Replaces the designer's caption binding: import shows PathCaption, export shows
			// LevelOfParentCaption.
			nodeCaption.DataPropertyName = isImport ? "PathCaption" : "LevelOfParentCaption";
			trvArguments.Model = new ArgumentsModel(arguments);
		}

		public IEnumerable<IMappingArgumentItem> CheckedArguments
		{
			// The filter is lazy, so it reflects check states at the time the result is
			// enumerated.
			get { return arguments.Where(a => a.IsChecked); }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			trvArguments = new TreeViewAdv();
			nodeIsChecked = new NodeCheckBox();
			nodeCaption = new NodeTextBox();
			label1 = new Label();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();
			// 
			// trvArguments
			// 
			trvArguments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			trvArguments.BackColor = SystemColors.Window;
			trvArguments.DefaultToolTipProvider = null;
			trvArguments.DragDropMarkColor = Color.Black;
			trvArguments.LineColor = SystemColors.ControlDark;
			trvArguments.Location = new Point(6, 28);
			trvArguments.Model = null;
			trvArguments.Name = "trvArguments";
			trvArguments.NodeControls.Add(nodeIsChecked);
			trvArguments.NodeControls.Add(nodeCaption);
			trvArguments.SelectedNode = null;
			trvArguments.SelectionMode = TreeSelectionMode.Multi;
			trvArguments.Size = new Size(492, 303);
			trvArguments.TabIndex = 1;
			// 
			// nodeIsChecked
			// 
			nodeIsChecked.DataPropertyName = "IsChecked";
			nodeIsChecked.LeftMargin = 0;
			nodeIsChecked.ParentColumn = null;
			// 
			// nodeCaption
			// 
			nodeCaption.DataPropertyName = "PathCaption";
			nodeCaption.EditEnabled = false;
			nodeCaption.IncrementalSearchEnabled = true;
			nodeCaption.LeftMargin = 3;
			nodeCaption.ParentColumn = null;
			nodeCaption.Trimming = StringTrimming.EllipsisCharacter;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(6, 9);
			label1.Name = "label1";
			label1.Size = new Size(303, 13);
			label1.TabIndex = 0;
			label1.Text = "Please select the arguments to the new microflow:";
			// 
			// btnOK
			// 
			btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(342, 337);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(75, 23);
			btnOK.TabIndex = 2;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(423, 337);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(75, 23);
			btnCancel.TabIndex = 3;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			// 
			// SelectCustomObjectHandlerArgumentsForm
			// 
			AcceptButton = btnOK;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new Size(504, 366);
			Controls.Add(btnCancel);
			Controls.Add(btnOK);
			Controls.Add(label1);
			Controls.Add(trvArguments);
			Name = "SelectCustomObjectHandlerArgumentsForm";
            Text = "New Microflow to Obtain Objects";
            ResumeLayout(false);
			PerformLayout();
		}
	}
}
