/*
 * Shows an image per row, either as a plain image view scaled to a maximum size or, when a
 * click-action function is given, as an icon button. Clickable image columns count as interactive,
 * so the base keeps them enabled while the grid is editable. The column is always fixed width, and
 * its created column is neither sortable nor resizable.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Grids.Cells;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using static Eto.Forms.Binding;

namespace Zenranix.Modeler.Controls.Grids.Columns
{
    public class ImageEtoGridColumn<TObj> : EtoGridColumn<TObj, Image>, IEtoGridColumn
        where TObj : class
    {
        /// <summary>
        /// Keyed by image instance; GetOrCreate with an identity factory stores each image as its
        /// own value.
        /// </summary>
        private readonly Dictionary<Image, Image> imageCache = new Dictionary<Image, Image>();
        private readonly Size maxImageSize;
        private readonly Func<TObj, Action> getClickAction;
        /// <summary>
        /// Only a click-action function makes the column interactive; plain image columns are
        /// disabled.
        /// </summary>
        protected override bool IsInteractive => getClickAction != null;

        internal ImageEtoGridColumn(EtoGridConfig<TObj> container, LocalizableString caption, int columnWidth, Func<TObj, Image> getter, Size maxImageSize, Func<TObj, Action> getClickAction)
            : base(container, caption, columnWidth, getter)
        {
            this.maxImageSize = maxImageSize;
            this.getClickAction = getClickAction;
            FixedWidth(true);
        }

        /// <summary>
        /// Re-implements the interface method, so the grid gets this version instead of the base
        /// one; a null image is replaced by the blank icon.
        /// </summary>
        object IEtoGridColumn.GetValue(object obj)
        {
            var img = getter((TObj)obj) ?? EtoIcons.Blank;
            return imageCache.GetOrCreate(img, im => im);
        }

        protected override SortableEtoGridColumn CreateColumn()
        {
            var dataCell = getClickAction != null ? CreateIconButtonCell() : CreateImageViewCell();
            return new SortableEtoGridColumn
            {
                DataCell = dataCell,
                Sortable = false,
                Resizable = false
            };
        }

        private Cell CreateImageViewCell()
        {
            var binding = Property<TObj, Image>(a => getter(a));
            var dataCell =
                new ImageViewCell
                {
                    Binding = binding,
                    Properties = {{ "MaxImageSize", maxImageSize }}
                };
            return dataCell;
        }

        private Cell CreateIconButtonCell() => new IconButtonCell<TObj>
        {
            GetImage = getter,
            GetClickAction = getClickAction
        };
    }
}
