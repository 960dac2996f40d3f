using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls
{
	/// <summary>
	/// Canvas view of a snippet call: the widgets of the called snippet, laid out as the snippet
	/// lays them out, washed over, since they are edited in the snippet and not here. Nothing in
	/// them can be selected or dropped on. Without a snippet (or a snippet that calls itself) the
	/// view says so instead.
	/// </summary>
	internal class SnippetCallWidgetView : OutlinedWidgetView<SnippetCallWidget>, IFormsContainerView
	{
		private static readonly int MINIMUM_HEIGHT = DpiUtil.DpiAware(24);
		private static readonly Font FONT = StyleSheet.SmallFont;

		private IViewHelper contentViewHelper;

		public SnippetCallWidgetView(IFormsContainerView container, SnippetCallWidget widget)
			: base(container, widget)
		{
		}

		private Documents.Snippets.Snippet Snippet
		{
			get
			{
				var snippet = Element.SnippetCall?.Snippet;
				return snippet == null || ReferenceEquals(snippet, Element.GetDocument()) ? null : snippet;
			}
		}

		private string EmptyText => Element.SnippetCall?.Snippet == null ? "(No snippet selected)" : "(The snippet calls itself)";

		private IViewHelper ContentViewHelper
		{
			get
			{
				if (contentViewHelper == null)
				{
					var index = 0;
					contentViewHelper = new WidgetContainerViewHelper(this, Snippet.Widgets, ref index, (i, w) => { }, w => { }, RenderCompact, hideDropZone: true);
				}
				return contentViewHelper;
			}
		}

		protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
		{
			if (Snippet == null)
			{
				var textHeight = (int)graphics.MeasureString(EmptyText, FONT, maxWidth).Height;
				return new Size(maxWidth, System.Math.Max(MINIMUM_HEIGHT, textHeight));
			}
			ContentViewHelper.CalculateSize(graphics, maxWidth);
			var size = ContentViewHelper.Rectangle.Size;
			return new Size(size.Width, System.Math.Max(MINIMUM_HEIGHT, size.Height));
		}

		protected override void SetContentLocation(Graphics graphics, Point location)
		{
			if (Snippet != null)
				ContentViewHelper.SetLocation(graphics, location);
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			if (Snippet == null)
			{
				using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
				{
					graphics.DrawString(EmptyText, FONT, Brushes.DimGray, InnerRectangle, format);
				}
				return;
			}
			ContentViewHelper.Paint(graphics);
			foreach (var child in ContentViewHelper.GetChildren())
				FormEditorControl.PaintElement(graphics, child);
			graphics.FillRectangle(FormCallViewHelper.OVERLAY_BRUSH, InnerRectangle);
		}

		/// <summary>
		/// The snippet's widgets are painted here only; none is handed out to be selected.
		/// </summary>
		public IEnumerable<IView> GetChildren(bool onlyVisible)
		{
			return Enumerable.Empty<IView>();
		}

		public IView DeleteChild(IMoveableView childView)
		{
			throw new System.InvalidOperationException();
		}
	}
}
