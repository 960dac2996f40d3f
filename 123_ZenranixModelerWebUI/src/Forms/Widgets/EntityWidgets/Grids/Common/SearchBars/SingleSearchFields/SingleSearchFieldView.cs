using System;
using System.Drawing;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.SingleSearchFields
{
	/// <summary>
	/// Canvas view of a search field in a grid's search bar: its caption, followed by the input the
	/// user searches with, which each kind of field draws itself.
	/// </summary>
	internal abstract class SingleSearchFieldView<TField> : MoveableView<TField>, IControlBarItemView
		where TField : SingleSearchField
	{
		private const int MARGIN = 4;
		private const int INPUT_WIDTH = 120;

		protected SingleSearchFieldView(SearchBarView container, TField element)
			: base(container, element)
		{
		}

		protected new SearchBarView ContainerView => (SearchBarView)Container;

		IControlBarView IControlBarItemView.ContainerView => ContainerView;

		public ControlBarItem ControlBarItem => Element;

		/// <summary>
		/// The user fills a search field in, so its input is drawn editable.
		/// </summary>
		protected EditableEnum EditableMode => EditableEnum.Always;

		private string CaptionText => Element.Caption?.CurrentText ?? "";

		public void CalculateSize(Graphics graphics, int containerWidth)
		{
			var textSize = graphics.MeasureString(CaptionText, FormsDraw.ButtonFont);
			Width = Math.Min(containerWidth, (int)textSize.Width + INPUT_WIDTH + 3 * MARGIN);
			Height = (int)textSize.Height + 2 * MARGIN;
		}

		public override void Paint(Graphics graphics)
		{
			var rectangle = Rectangle;
			var textWidth = (int)graphics.MeasureString(CaptionText, FormsDraw.ButtonFont).Width;
			graphics.DrawString(CaptionText, FormsDraw.ButtonFont, Brushes.Black, rectangle.X + MARGIN, rectangle.Y + MARGIN);
			int inputLeft = rectangle.X + 2 * MARGIN + textWidth;
			DrawTextBox(graphics, new Rectangle(inputLeft, rectangle.Y + MARGIN / 2, Math.Max(0, rectangle.Right - MARGIN - inputLeft), rectangle.Height - MARGIN));
		}

		/// <summary>
		/// Draws the input of the field in the given rectangle.
		/// </summary>
		protected abstract void DrawTextBox(Graphics graphics, Rectangle inputRect);
	}
}
