/*
 * Shows a searchable picker of every image in the image collections that FolderUtil reports as
 * visible for the given context, and exposes the chosen image through Selection. The constructor
 * fills the list and then selects the initial image, falling back to the first row. Each edit of
 * the filter box rebuilds the list and restores the last selection that currentSelection recorded.
 * Up and Down pressed in the filter box move the list selection. The designer wiring gives Select
 * the OK result, None the Ignore result and Cancel the Cancel result, so callers can tell "clear
 * the image" apart from "cancel".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.Common
{
	public class ImageSelectorEditor : ModelerForm
	{
		#region Private fields


		private readonly IHasContext context;
		/// <summary>
		/// Updated on every list selection change, so the filter handler can restore the pick after
		/// the rows are rebuilt.
		/// </summary>
		private MxImage currentSelection;

		private IContainer components;
		private ListView lstImages;
		private ColumnHeader colName;
		private ColumnHeader colFormat;
		private ColumnHeader colSize;
		private Button btnCancel;
		private Button btnNone;
		private Button btnSelect;
		private ImageList imageList;
		private ColumnHeader colModule;
		private Label label1;
		public BetterTextBox txtSearch;
        #endregion


        public ImageSelectorEditor(IHasContext context, MxImage initialSelection)
		{
			this.context = context;
			InitializeComponent();
			// Replaces the designer's fixed pixel sizes with values passed through
			// DpiUtil.DpiAware.
			imageList.ImageSize = new Size(DpiUtil.DpiAware(16), DpiUtil.DpiAware(16));
			colModule.Width = DpiUtil.DpiAware(226);
			colName.Width = DpiUtil.DpiAware(309);
			colFormat.Width = DpiUtil.DpiAware(64);
			colSize.Width = DpiUtil.DpiAware(64);
			// The list must be filled before SelectItem runs, because SelectItem searches the
			// existing rows.
			BuildContent();
			SelectItem(initialSelection);
		}

		#region Select item

		private void SelectItem(MxImage itemToSelect)
		{
			List<ListViewItem> items = lstImages.Items.Cast<ListViewItem>().ToList();
			// Tag is typed object, so this compares references; a null or filtered-out image falls
			// back to the first row.
			ListViewItem listViewItem = items.FirstOrDefault(i => i.Tag == itemToSelect) ?? items.FirstOrDefault();
			if (listViewItem == null)
			{
				// An empty list leaves nothing selected, and Select stays disabled.
				return;
			}

			SelectItem(listViewItem.Index);
		}

		private void SelectItem(int index)
		{
			// Ignores bad indexes, such as the -1 that SelectNextItem produces on an empty list.
			if (index < 0 || index >= lstImages.Items.Count)
			{
				return;
			}

			ListViewItem item = lstImages.Items[index];
			item.Selected = true;
			lstImages.EnsureVisible(item.Index);
			lstImages.FocusedItem = item;
		}

		#endregion


		#region Building content

		private void BuildContent()
		{
			var images = new List<Image>();
			var items = new List<ListViewItem>();
			string searchText = this.txtSearch.Text.Trim();
			// The image index is shared between the images list and each row, and it advances only
			// for added rows, so row i shows images[i].
			int i = 0;
			foreach (MxImageCollection mxImageCollection in FolderUtil.GetVisibleDocuments<MxImageCollection>(this.context))
			{
				List<MxImage> mxImages = new List<MxImage>(mxImageCollection.Images);
				// Sorts a copy so the collection's own order is untouched; names are compared
				// case-insensitively, within each collection only.
				mxImages.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.InvariantCultureIgnoreCase));
					
				// The filter matches the image's Identifier text ignoring case, not the Name
				// column; an empty filter keeps every image.
				foreach (MxImage mxImage in mxImages.Where(mxImage => searchText == "" || mxImage.Identifier.ToString().ContainsIgnoreCase(searchText)))
				{
					images.Add(mxImage.Image);
					var listViewItem = new ListViewItem(mxImage.Name, i);
					// Sub-items follow the column order Name, Image Collection, Format, Size.
					listViewItem.SubItems.Add(mxImageCollection.Identifier.ToString());
					listViewItem.SubItems.Add(mxImage.GetFormat());
					listViewItem.SubItems.Add(string.Format("{0}x{1}", mxImage.Image.Width, mxImage.Image.Height));
					listViewItem.Tag = mxImage;
					items.Add(listViewItem);
					++i;
				}
			}

			// The image list is refilled before the rows are added, so every row's image index is
			// valid when the row appears.
			imageList.Images.Clear();
			imageList.Images.AddRange(images.ToArray());
			lstImages.Items.Clear();
			lstImages.Items.AddRange(items.ToArray());
		}

		#endregion

		#region Selection

		public MxImage Selection
		{
			get
			{
				// Returns the first selected row's image, or null when nothing is selected.
				if (lstImages.SelectedItems.Count > 0)
					return (MxImage)lstImages.SelectedItems[0].Tag;
				else
					return null;
			}
		}

		#endregion

		#region Events

		#region Form

		private void ImageSelectorEditor_Shown(object sender, EventArgs e)
		{
			// Repeats the scroll to the selected row once the form is on screen.
			if (lstImages.SelectedIndices.Count > 0)
				lstImages.EnsureVisible(lstImages.SelectedIndices[0]);
		}

		#endregion

		#region Buttons

		private void btnSelect_Click(object sender, EventArgs e)
		{
			// The button's DialogResult, set in the designer, tells the caller which button closed
			// the form.
			Close();
		}

		private void btnNone_Click(object sender, EventArgs e)
		{
			Close();
		}

		#endregion

		#region Image list

		private void lstImages_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Keeps Select enabled only while a row is selected.
			btnSelect.Enabled = lstImages.SelectedItems.Count > 0;
			currentSelection = this.Selection;
		}

		private void lstImages_ItemActivate(object sender, EventArgs e)
		{
			// Activating one row, for example by double-clicking it, acts like pressing Select.
			if (lstImages.SelectedItems.Count == 1)
				btnSelect.PerformClick();
		}

		protected override void OnShown(EventArgs e)
		{
			// Focus the textbox when the window opens, so we can start searching right away
			this.txtSearch.Focus();
			base.OnShown(e);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// While the filter box has focus, Up and Down move the list selection; returning true
			// consumes the key, and other keys go to the base handling.
			if (this.txtSearch.Focused)
			{
				switch (keyData)
				{
					case Keys.Up:
						this.SelectPreviousItem();
						return true;
					case Keys.Down:
						this.SelectNextItem();
						return true;
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void SelectPreviousItem()
		{
			// With no selection this starts at row 0; moving from row 0 gives -1, which is clamped
			// back to 0.
			int index = 0;
			if (lstImages.SelectedItems.Count > 0)
			{
				index = lstImages.SelectedItems[0].Index - 1;
			}

			if (index < 0)
			{
				index = 0;
			}

			SelectItem(index);
		}

		private void SelectNextItem()
		{
			// With 5 rows and row 4 selected, the index becomes 5 and is clamped to 4; with no
			// selection it starts at row 0.
			int index = 0;
			if (lstImages.SelectedItems.Count > 0)
			{
				index = lstImages.SelectedItems[0].Index + 1;
			}

			int itemCount = lstImages.Items.Count;
			if (index > itemCount - 1)
			{
				index = itemCount - 1;
			}

			SelectItem(index);
		}

		private void txtSearch_TextChanged(object sender, EventArgs e)
		{
			// Copied first because BuildContent and SelectItem change the selection, and
			// SelectedIndexChanged overwrites currentSelection.
			MxImage previousSelection = currentSelection;
			BuildContent();
			SelectItem(previousSelection);
			// Refreshes Select after the rebuild, for example disabling it when the filter matches
			// nothing.
			btnSelect.Enabled = lstImages.SelectedItems.Count > 0;
		}

		#endregion

		#endregion

		#region Disposing

		protected override void Dispose(bool disposing)
		{
			// The components container owns the image list created in InitializeComponent.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lstImages = new System.Windows.Forms.ListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colModule = new System.Windows.Forms.ColumnHeader();
			this.colFormat = new System.Windows.Forms.ColumnHeader();
			this.colSize = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnNone = new System.Windows.Forms.Button();
			this.btnSelect = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtSearch = new Zenranix.Modeler.Utility.BetterTextBox();
			this.SuspendLayout();
			// 
			// lstImages
			// 
			this.lstImages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lstImages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colModule,
            this.colFormat,
            this.colSize});
			this.lstImages.FullRowSelect = true;
			this.lstImages.HideSelection = false;
			this.lstImages.Location = new System.Drawing.Point(6, 32);
			this.lstImages.MultiSelect = false;
			this.lstImages.Name = "lstImages";
			this.lstImages.Size = new System.Drawing.Size(690, 361);
			this.lstImages.SmallImageList = this.imageList;
			this.lstImages.TabIndex = 2;
			this.lstImages.UseCompatibleStateImageBehavior = false;
			this.lstImages.View = System.Windows.Forms.View.Details;
			this.lstImages.ItemActivate += new System.EventHandler(this.lstImages_ItemActivate);
			this.lstImages.SelectedIndexChanged += new System.EventHandler(this.lstImages_SelectedIndexChanged);
			// 
			// colName
			// 
			this.colName.DisplayIndex = 1;
			this.colName.Text = "Name";
			this.colName.Width = 309;
			// 
			// colModule
			// 
			this.colModule.DisplayIndex = 0;
			this.colModule.Text = "Image Collection";
			this.colModule.Width = 226;
			// 
			// colFormat
			// 
			this.colFormat.Text = "Format";
			this.colFormat.Width = 64;
			// 
			// colSize
			// 
			this.colSize.Text = "Size";
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(621, 399);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnNone
			// 
			this.btnNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNone.DialogResult = System.Windows.Forms.DialogResult.Ignore;
			this.btnNone.Location = new System.Drawing.Point(540, 399);
			this.btnNone.Name = "btnNone";
			this.btnNone.Size = new System.Drawing.Size(75, 23);
			this.btnNone.TabIndex = 4;
			this.btnNone.Text = "None";
			this.btnNone.UseVisualStyleBackColor = true;
			this.btnNone.Click += new System.EventHandler(this.btnNone_Click);
			// 
			// btnSelect
			// 
			this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnSelect.Enabled = false;
			this.btnSelect.Location = new System.Drawing.Point(459, 399);
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new System.Drawing.Size(75, 23);
			this.btnSelect.TabIndex = 3;
			this.btnSelect.Text = "Select";
			this.btnSelect.UseVisualStyleBackColor = true;
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Filter";
			// 
			// txtSearch
			// 
			this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtSearch.Location = new System.Drawing.Point(38, 6);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(658, 20);
			this.txtSearch.TabIndex = 1;
			this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
			// 
			// ImageSelectorEditor
			// 
			this.AcceptButton = this.btnSelect;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(702, 428);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtSearch);
			this.Controls.Add(this.btnSelect);
			this.Controls.Add(this.btnNone);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lstImages);
			this.Name = "ImageSelectorEditor";
			this.Text = "Select image";
			this.Shown += new System.EventHandler(this.ImageSelectorEditor_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
