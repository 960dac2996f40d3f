/*
 * Dialog listing a sort bar's items in a grid with an attribute column, an editable sort order
 * drop-down, and toolbar buttons to add, remove and reorder items. Grid edits go straight to the
 * sort bar through its methods and the SortOrder setter, so OK and Cancel only close the dialog
 * with their result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    public class SortOnForm : ModelerForm
    {
        private readonly DocGridSortBar sortBar;
        private System.ComponentModel.IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private Grid grid;

        public SortOnForm(DocGridSortBar sortBar)
        {
            this.sortBar = sortBar;
            InitializeComponent();
            InitGrid();
        }

        private void InitGrid()
        {
            grid.Init(() => sortBar.SortItems, config =>
            {
                config.AddTextColumn("Attribute", 70, i => i.AttributePath.GetDescription());
                config.AddDropDownEnumColumn("Sort order", 30, item => item.SortOrder).Set((item, v) => item.SortOrder = v);
                config.AddToolAddButton(AddSortItem);
                config.AddToolRemoveButton(sortBar.RemoveSortItem);
                config.AddToolSeparator();
                config.AddToolMoveUpButton(sortBar.MoveUpSortItem);
                config.AddToolMoveDownButton(sortBar.MoveDownSortItem);
            });

        }

        /// <summary>
        /// Returns the new item for the grid, or null when nothing was added. That happens when the
        /// sort bar has no connector tree, in which case the reason is shown as information, or
        /// when the attribute selection ends without a value. New items start ascending and are
        /// added to the sort bar before they are returned.
        /// </summary>
        private DocGridSortItem AddSortItem()
        {
            var disableReason = "";
            var nodes = sortBar.GetConnectorNodes(ref disableReason);
            if (nodes == null)
            {
                Dialogs.Info(disableReason);
                return null;
            }

            DocGridSortItem result = null;
            var selector = CommonSelectors.Select<AttributePath>("Select Attribute", nodes, sortBar.GetFolderBase(), false);
            if (selector.HasValue)
            {
                result = new DocGridSortItem(sortBar, selector.Value, SortDirection.Ascending);
                sortBar.AddSortItem(result);
            }

            return result;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Disposes the component container only on an explicit dispose and only when one exists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 504 by 206 client area with the grid on top and OK and Cancel anchored
        /// bottom-right. Enter maps to OK and Escape to Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            btnOK = new Button();
            btnCancel = new Button();
            grid = new Grid();
            SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new Point(342, 177);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(423, 177);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // grid
            // 
            grid.Location = new Point(6, 6);
            grid.Name = "grid";
            grid.Size = new Size(492, 165);
            grid.TabIndex = 3;
            // 
            // SortOnForm
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(504, 206);
            Controls.Add(grid);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Name = "SortOnForm";
            Text = "Sort Attributes";
            ResumeLayout(false);
        }
    }
}
