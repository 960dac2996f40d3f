/*
 * Grid column of images per row. It uses a clickable icon button cell when a click action is given
 * and an image view cell capped at a maximum size otherwise. The untyped value path swaps null
 * images for a blank icon and returns a cached instance.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids
{
    public class ImageEtoGridColumn<TObj> : EtoGridColumn<TObj, Image>, IEtoGridColumn
    {
        /// <summary>
        /// Each image is both key and value, so a lookup hands back the instance first stored for
        /// an equal key; this class never removes entries.
        /// </summary>
        private readonly Dictionary<Image, Image> imageCache = new Dictionary<Image, Image>();
        private readonly Size maxImageSize;
        private readonly Func<TObj, Action> clickAction;

        internal ImageEtoGridColumn(EtoGridConfig<TObj> container, string caption, int columnWidth, Func<TObj, Image> getter,
            Size maxImageSize, Func<TObj, Action> clickAction) : base(container, caption, columnWidth, getter)
        {
            this.maxImageSize = maxImageSize;
            this.clickAction = clickAction;
        }

        object IEtoGridColumn.GetValue(object obj)
        {
            // Substituting EtoIcons.Blank for null keeps null out of the dictionary, whose keys
            // cannot be null, and gives the cell something to draw.
            var im = getter((TObj)obj) ?? EtoIcons.Blank;
            return imageCache.GetOrCreate(im, _ => _);
        }

        protected override SortableEtoGridColumn CreateColumn()
        {
            // A non-null clickAction selects the button cell; either way the column cannot be
            // resized.
            return new SortableEtoGridColumn { DataCell = clickAction != null ? CreateIconButtonCell() : CreateImageViewCell(), Resizable = false };
        }
        
        private Cell CreateImageViewCell()
        {
            var getAttachment = Binding
                    .Property<TObj, Image>(
                        a => getter((TObj)a));
            var imageViewCell = new ImageViewCell { Binding = getAttachment };
            // The size limit reaches the cell only through its Properties bag under the
            // "MaxImageSize" key.
            imageViewCell.Properties.Add("MaxImageSize", maxImageSize);
            return imageViewCell;
        }
        
        private Cell CreateIconButtonCell()
        {
            // The cell gets the row getter and click-action factory as delegates and resolves them
            // per row.
            var cell = new IconButtonCell<TObj>();
            cell.GetImage = getter;
            cell.GetClickAction = clickAction;
            return cell;
        }
    }
}
