using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids
{
	/// <summary>
	/// Canvas view shared by the grids made of columns (data grid, reference set selector): the
	/// control bar above a header row with the column captions and one row that shows the
	/// attribute of each column. Attributes of the grid's entity can be dropped on it, each
	/// becoming a new column at the end.
	/// </summary>
	public abstract class ColumnGridView<TGrid> : GridView<TGrid>
		where TGrid : ColumnGrid
	{
		protected ColumnGridView(IFormsContainerView container, TGrid widget)
			: base(container, widget)
		{
		}

		protected override IViewHelper ConstructContentViewHelper()
		{
			return new TopBottomViewHelper(new GridControlBarViewHelper(new GridControlBarView(this)), new ColumnsViewHelper(Element));
		}

		/// <summary>
		/// Lets the user choose the page shown as the tooltip of a row (or create one).
		/// </summary>
		public SelectorResult<Page> SelectTooltipPage()
		{
			var page = FormSelector.SelectPage(Element, Element.TooltipPage);
			return page.HasValue ? SelectorResult.New(page.Value) : SelectorResult.Cancel<Page>();
		}

		public override IEnumerable<IView> GetChildren(bool onlyVisible)
		{
			return ContentViewHelper.GetChildren();
		}

		public override IView DeleteChild(IMoveableView childView)
		{
			return ContentViewHelper.RemoveChild(childView);
		}

		/// <summary>
		/// The members of the grid's entity, from which columns are made when they are dragged in;
		/// null, with the reason, when the grid has no entity.
		/// </summary>
		public override List<Node> GetConnectorNodes(ref string disableReason)
		{
			var nodes = GetConnectorNodes(false);
			if (!nodes.Successful)
			{
				disableReason = nodes.ErrorMessage;
				return null;
			}
			return nodes.Value;
		}

		protected override Result<List<Node>> GetConnectorNodes(bool draggable)
		{
			var entity = Element.Entity;
			if (entity == null)
				return Result.Failure<List<Node>>($"The {Description.Type(Element)} is not connected to an entity.");
			return Result.Success(ListUtil.New(entity.GetMemberTree(null, AttributeWidgetGenerator.AllowedAttributesConfig)));
		}

		public override Result Accepts(object obj)
		{
			return Result.Conditional(obj is AttributePath, $"{Description.Type(Element)} only accepts attributes.");
		}

		/// <summary>
		/// The dropped attribute becomes a new last column, captioned with the attribute's name in
		/// the project's default language; one undo step.
		/// </summary>
		public override void Drop(object obj, Point location)
		{
			var attributePath = (AttributePath)obj;
			UndoManager.Do(Element, "drop attribute", () =>
			{
				var languageCode = Element.GetProject().Settings.LanguageSettings.DefaultLanguageCode;
				Element.InsertNewColumn(Element.Columns.Count, languageCode).SetAttributePathAndUpdateLabel(attributePath, languageCode);
			});
		}

		/// <summary>
		/// The header row with the column captions and a row with the column attributes; each
		/// column takes its share of the width in proportion to its width setting.
		/// </summary>
		private sealed class ColumnsViewHelper : EmptyViewHelper
		{
			private static readonly int PADDING = DpiUtil.DpiAware(4);
			private static readonly Font FONT = StyleSheet.SmallFont;
			private static readonly Brush HEADER_BRUSH = new SolidBrush(Color.FromArgb(240, 240, 240));

			private readonly ColumnGrid grid;
			private int rowHeight;

			public ColumnsViewHelper(ColumnGrid grid)
			{
				this.grid = grid;
			}

			public override void CalculateSize(Graphics graphics, int maxWidth)
			{
				rowHeight = (int)graphics.MeasureString("Xg", FONT).Height + 2 * PADDING;
				width = maxWidth;
				height = 2 * rowHeight;
			}

			public override void Paint(Graphics graphics)
			{
				var header = new Rectangle(location.X, location.Y, width, rowHeight);
				graphics.FillRectangle(HEADER_BRUSH, header);
				graphics.DrawRectangle(FormsDraw.LinePen, Rectangle);
				graphics.DrawLine(FormsDraw.LinePen, location.X, header.Bottom, location.X + width, header.Bottom);

				var columns = grid.Columns.ToList();
				var totalWidth = columns.Sum(c => System.Math.Max(1, c.Width));
				var x = location.X;
				for (var i = 0; i < columns.Count; i++)
				{
					var column = columns[i];
					// The last column takes what is left, so rounding leaves no gap at the right.
					var columnWidth = i == columns.Count - 1
						? location.X + width - x
						: width * System.Math.Max(1, column.Width) / totalWidth;
					if (i > 0)
						graphics.DrawLine(FormsDraw.LinePen, x, location.Y, x, location.Y + height);
					DrawCell(graphics, column.Caption, Brushes.Black, new Rectangle(x, header.Y, columnWidth, rowHeight));
					var attribute = column.AttributePath == null ? "(no attribute)" : "[" + column.AttributePath.GetDescription() + "]";
					DrawCell(graphics, attribute, Brushes.Gray, new Rectangle(x, header.Bottom, columnWidth, rowHeight));
					x += columnWidth;
				}
			}

			private static void DrawCell(Graphics graphics, string text, Brush brush, Rectangle cell)
			{
				var textArea = new RectangleF(cell.X + PADDING, cell.Y + PADDING, System.Math.Max(0, cell.Width - 2 * PADDING), System.Math.Max(0, cell.Height - 2 * PADDING));
				using (var format = new StringFormat { Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap })
				{
					graphics.DrawString(text, FONT, brush, textArea, format);
				}
			}
		}
	}
}
