namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	using System.Drawing;
	using Zenranix.Modeler.Theming;
	using Zenranix.Modeler.WebUI.Forms.ConditionSettings;

	/// <summary>
	/// Marks, in the page editor, the widgets and rows that are shown only under a condition.
	/// </summary>
	public static class ConditionallyWidgetViewHelper
	{
		/// <summary>
		/// Draws the view's outline in the conditional visibility colour when its element has a
		/// visibility condition.
		/// </summary>
		public static void PaintConditionOutline(Graphics graphics, IHasElement view)
		{
			var element = view.Element as IConditionallyVisible;
			if (element?.ConditionalVisibilitySettings == null)
			{
				return;
			}

			using (var pen = new Pen(((Eto.Drawing.Color)ColorScheme.PageEditor.Border.ConditionalVisibility).ToLegacy(), 1f))
			{
				var rectangle = view.Rectangle;
				graphics.DrawRectangle(pen, rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1);
			}
		}

		public static void FillConditionRectangle(Graphics graphics, Rectangle rectangle)
		{
			using (var brush = new SolidBrush(((Eto.Drawing.Color)ColorScheme.PageEditor.Background.ConditionalVisibility).ToLegacy()))
			{
				graphics.FillRectangle(brush, rectangle);
			}
		}
	}
}
