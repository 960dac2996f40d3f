/*
 * A dialog in which the user picks a document type and a destination folder in the project tree.
 * The constructor builds the folder tree and preselects a given location. The type list is filled,
 * grouped by category from DocumentTypeRegistry, when the form is shown. OK stays enabled only
 * while a folder and a type are both selected. On OK the choices are copied to
 * SelectedDocumentTypeView and SelectedContainer for the caller to read after the dialog closes
 * with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.VersionControl.Status;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.Main
{
    /// <summary>
    /// NewModelForm. Let users select what type of model they want and where to put it in the existing tree.
    /// </summary>
    public class NewDocumentForm : ModelerForm
    {
        private System.ComponentModel.IContainer components;
        private Zenranix.Modeler.Utility.Trees.Tree genericTree;
        private System.Windows.Forms.ListView lstModelTypes;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ColumnHeader columnHeader1;

        public INamedDocumentTypeView? SelectedDocumentTypeView { get; private set; }

        public FolderBase? SelectedContainer { get; private set; }

        public NewDocumentForm(IExplorerOperations explorerOperations, IStatusCacheManager statusCacheManager, IOnlineServicesManager onlineServicesManager, IDialogs dialogs, IProject project, IFolder? selectedLocation)
        {
            // This must run first, because the lines below use imageList and genericTree, which it
            // creates.
            InitializeComponent();

            // Scales the 16x16 icon size to the current DPI before UpdateTypes adds any icons.
            imageList.ImageSize = DpiUtil.DpiAware(new System.Drawing.Size(16, 16));

            // Populate the existing projects.
            genericTree.RootIsSorted = false;
            genericTree.BuildTree(explorerOperations.CreateProjectTree());
            genericTree.ExpandFirstLevel();

            // With no given location, the tree keeps its default selection.
            if (selectedLocation != null)
            {
                genericTree.SelectedObject = selectedLocation;
            }
        }

        private void NewModelForm_Shown(object sender, EventArgs e)
        {
            UpdateTypes();
        }

        /// <summary>
        /// Clears the images and items, then adds one icon per document type in the same order, so
        /// index is both the item's position and its image index in imageList; only the first item
        /// added starts selected.
        /// </summary>
        private void UpdateTypes()
        {
            imageList.Images.Clear();
            lstModelTypes.Items.Clear();

            bool first = true;
            int index = 0;

            foreach (var (category, views) in DocumentTypeRegistry.Instance.GetAllCategorized())
            {
                var group = new ListViewGroup(category.Name);
                lstModelTypes.Groups.Add(group);

                foreach (var documentTypeView in views)
                {
                    imageList.Images.Add(documentTypeView.Icon);
                    var item = new ListViewItem(documentTypeView.Name, index, group)
                    {
                        Tag = documentTypeView,
                        Selected = first,
                    };
                    lstModelTypes.Items.Add(item);
                    index++;
                    first = false;
                }
            }

            lstModelTypes.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        private void genericTree_SelectionChanged(object obj)
        {
            UpdateOKButton();
        }

        private void UpdateOKButton()
        {
            // The selected tree node must be a FolderBase, not just any node, and a type must be
            // selected.
            btnOK.Enabled = genericTree.SelectedObject is FolderBase && lstModelTypes.SelectedItems.Count > 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Relies on the rule in UpdateOKButton: the button is enabled only with a folder and a
            // type selected, and MultiSelect is off, so there is exactly one item.
            SelectedDocumentTypeView = (INamedDocumentTypeView)lstModelTypes.SelectedItems[0].Tag;
            SelectedContainer = (FolderBase)genericTree.SelectedObject;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void lstModelTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateOKButton();
        }

        private void lstModelTypes_DoubleClick(object sender, EventArgs e)
        {
            // PerformClick does nothing while btnOK is disabled, so double-clicking a type
            // confirms only when a folder is also selected.
            btnOK.PerformClick();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns imageList, so disposing it releases the icons.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the type list on the left and the location tree on the right, and wires the
        /// Shown, selection, double-click and OK handlers; Cancel closes the dialog through its
        /// DialogResult and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.genericTree = new Zenranix.Modeler.Utility.Trees.Tree();
            this.lstModelTypes = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // genericTree
            //
            this.genericTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.genericTree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.genericTree.Location = new System.Drawing.Point(304, 29);
            this.genericTree.Name = "genericTree";
            this.genericTree.Size = new System.Drawing.Size(284, 414);
            this.genericTree.TabIndex = 3;
            this.genericTree.SelectionChanged += new System.Action<object>(this.genericTree_SelectionChanged);
            //
            // lstModelTypes
            //
            this.lstModelTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstModelTypes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstModelTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lstModelTypes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstModelTypes.HideSelection = false;
            this.lstModelTypes.Location = new System.Drawing.Point(6, 29);
            this.lstModelTypes.MultiSelect = false;
            this.lstModelTypes.Name = "lstModelTypes";
            this.lstModelTypes.Size = new System.Drawing.Size(292, 414);
            this.lstModelTypes.SmallImageList = this.imageList;
            this.lstModelTypes.TabIndex = 1;
            this.lstModelTypes.TileSize = new System.Drawing.Size(16, 16);
            this.lstModelTypes.UseCompatibleStateImageBehavior = false;
            this.lstModelTypes.View = System.Windows.Forms.View.Details;
            this.lstModelTypes.SelectedIndexChanged += new System.EventHandler(this.lstModelTypes_SelectedIndexChanged);
            this.lstModelTypes.DoubleClick += new System.EventHandler(this.lstModelTypes_DoubleClick);
            //
            // columnHeader1
            //
            this.columnHeader1.Text = "Document Type";
            this.columnHeader1.Width = 275;
            //
            // imageList
            //
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            //
            // btnCancel
            //
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(513, 449);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // btnOK
            //
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(432, 449);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // label2
            //
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(301, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Location";
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Document type";
            //
            // NewDocumentForm
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(594, 478);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lstModelTypes);
            this.Controls.Add(this.genericTree);
            this.MinimumSize = new System.Drawing.Size(331, 194);
            this.Name = "NewDocumentForm";
            this.Text = "New Document";
            this.Shown += new System.EventHandler(this.NewModelForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
