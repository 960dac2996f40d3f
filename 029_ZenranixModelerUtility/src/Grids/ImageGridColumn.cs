/*
 * Grid column that shows one image per object in a DataGridViewImageColumn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Grids
{
	public class ImageGridColumn<TObj> : GridColumn<TObj, Image>, IGridColumn
	{
		private readonly Func<TObj, Image> getter;
		/// <summary>
		/// Maps each image to itself through GetOrCreate; nothing in this class removes entries.
		/// </summary>
		private readonly Dictionary<Image, Image> imageCache = new Dictionary<Image, Image>();

		internal ImageGridColumn(GridConfig<TObj> container, string caption, int columnWidth, Func<TObj, Image> getter)
			: base(container, caption, columnWidth, getter)
		{
			this.getter = getter;
		}

		object IGridColumn.GetValue(object obj)
		{
			// A null from the getter falls back to the blank theme icon, so the cell always gets
			// an image.
			var image = getter((TObj) obj) ?? Theming.Icons.Blank;
			return imageCache.GetOrCreate(image, (im) => im);
		}

		protected override DataGridViewColumn CreateColumn()
		{
			return new DataGridViewImageColumn();
		}
	}
}
