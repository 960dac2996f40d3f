/*
 * WinForms control that shows a list of preview providers as large-icon list items, each icon
 * drawn by its provider onto a white bitmap. The items list and the list view stay in step by
 * index, which is how Selection maps a selected row back to its provider. Selection and activation
 * in the list view are forwarded as the SelectionChanged and ItemActivated events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.SelectorForms
{
    public partial class PreviewSelectorControl : UserControl
    {
        /// <summary>
        /// Kept in the same order as listView.Items and imageList.Images, so index i in each refers
        /// to the same provider.
        /// </summary>
        private IList<IPreviewProvider> items;

        public PreviewSelectorControl()
        {
            InitializeComponent();

            items = new List<IPreviewProvider>();

            listView.SelectedIndexChanged += delegate { OnSelectionChanged(); };
            listView.ItemActivate += delegate { OnItemActivated(); };
        }

        /// <summary>
        /// Only previews drawn afterwards use the new size: CreateImage reads ImageSize, and
        /// SetItems skips redrawing when it is given the same items.
        /// </summary>
        public void SetPreviewSize(Size value)
        {
            imageList.ImageSize = value;
        }

        #region Events

        /// <summary>
        /// Starting each event with an empty delegate lets the handlers raise it without a null
        /// check.
        /// </summary>
        public event Action SelectionChanged = delegate { };
        public event Action ItemActivated = delegate { };

        #endregion

        #region Methods

        public object Selection
        {
            // Null unless exactly one row is selected; for example, selected index 2 returns
            // items[2].
            get { return listView.SelectedIndices.Count == 1 ? items[listView.SelectedIndices[0]] : null; }
            set
            {
                int index = EnumerableUtil.IndexOf<object>(items, value);
                // A value that is not in items leaves the current selection unchanged.
                if (index < 0) return;
                listView.SelectedIndices.Clear();
                listView.SelectedIndices.Add(index);
            }
        }

        private void OnSelectionChanged()
        {
            SelectionChanged();
        }

        private void OnItemActivated()
        {
            ItemActivated();
        }

        #endregion

        #region Data

        public void SetItems(IEnumerable<IPreviewProvider> newItems)
        {
            // Materialized once, so a lazy sequence is enumerated a single time before the
            // comparison.
            newItems = newItems.ToList();

            // The same providers in the same order keep the current rows, images and selection.
            if (items.SequenceEqual(newItems))
                return;

            items = newItems.ToList();

            listView.Items.Clear();
            listView.SelectedIndices.Clear();

            imageList.Images.Clear();
            foreach (IPreviewProvider item in items)
            {
                Image image = CreateImage(item);
                imageList.Images.Add(image);
                // Images.Count - 1 is the index of the image just added, which ties this row to
                // its own preview.
                listView.Items.Add(new ListViewItem(item.Name, imageList.Images.Count - 1));
            }


            // Autoselect first item, not very beauty, should not be here but it was the quickest way
            if (items.Any())
                listView.SelectedIndices.Add(0);
        }

        private Image CreateImage(IPreviewProvider previewProvider)
        {
            Size size = imageList.ImageSize;
            Bitmap itemImage = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(itemImage))
            {
                g.FillRectangle(Brushes.White, new Rectangle(new Point(), size));
                g.SmoothingMode = SmoothingMode.HighQuality;

                previewProvider.Draw(g);
            }
            return itemImage;
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// imageList was created with components as its container, so disposing components also
        /// disposes it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView = new System.Windows.Forms.ListView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.HideSelection = false;
            this.listView.LargeImageList = this.imageList;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(500, 500);
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // PreviewSelectorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView);
            this.Name = "PreviewSelectorControl";
            this.Size = new System.Drawing.Size(500, 500);
            this.ResumeLayout(false);

        }

        private IContainer components;
        private ListView listView;
        private ImageList imageList;

        #endregion
    }
}
