/*
 * Pairs the rectangle within which a column boundary may be dragged with the callback that applies
 * the chosen X position.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.FormEditorControls.Columns
{
	public class ColumnDragPoint
	{
		private readonly Action<int> setPosition;

		public ColumnDragPoint(Rectangle rectangle, Action<int> setPosition)
		{
			this.setPosition = setPosition;
			Rectangle = rectangle;
		}

		public Rectangle Rectangle { get; private set; }

		public void SetPosition(int position)
		{
			setPosition.Invoke(position);
		}
	}
}
