/*
 * Draws and edits one column of a basic report grid on the page editor canvas. Painting fills a
 * header band one line tall and writes the column's data-set column name on the line below it. The
 * column can be linked to a data-set column in two ways: by connector nodes built from the grid's
 * data set, or by dropping a column-name string. Inserts and left or right moves go through the
 * parent report's AddMoveColumn and use Element.Index, and edits are wrapped in UndoManager calls.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.FormEditorControls.Captions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Common;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Undo;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;
using WPoint = System.Drawing.Point;
using WRectangle = System.Drawing.Rectangle;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports
{
    // the icon images (Theming's Icons), not the namespace Forms.Icons of the page model's icons
    using Icons = Zenranix.Modeler.Theming.Icons;
	internal class BasicReportColumnView : MoveableView<BasicReportColumn>, IConnectorTarget, IDragDropTarget, IContextMenu, IViewWithCaption, IMoveLeftRight
	{
		private static readonly Image oqlQueryIcon = Icons.DatabaseQuery;
		private static readonly System.Drawing.Color captionBackgroundColor = System.Drawing.Color.FromArgb(40, 80, 120);
		private static readonly int TEXT_PADDING = DpiUtil.DpiAware(2);

		public BasicReportColumnView(BasicReportView container, BasicReportColumn element) : base(container, element)
		{
		}

		public override void Paint(Graphics graphics)
		{
			DrawHeader(graphics);
			DrawOqlColumnName(graphics);
		}

		private void DrawHeader(Graphics graphics)
		{
			// The band uses the parent grid's LineHeight, and the caption rectangle in MyCaption
			// is placed inside the same band.
			graphics.FillRectangle(new SolidBrush(captionBackgroundColor), new WRectangle(Rectangle.Left, Rectangle.Top, Rectangle.Width, ContainerView.LineHeight));
		}

		private void DrawOqlColumnName(Graphics graphics)
		{
			var image = oqlQueryIcon;
			var text = Element.DataSetColumnName ?? "";

			// The text box is indented by 2 * TEXT_PADDING, begins one line plus TEXT_PADDING
			// below the top, and is narrowed by the icon width plus 3 * TEXT_PADDING.
			var rect = new RectangleF(
				Rectangle.Left + 2 * TEXT_PADDING,
				Rectangle.Top + ContainerView.LineHeight + TEXT_PADDING,
				Rectangle.Width - image.Width - 3 * TEXT_PADDING,
				ContainerView.LineHeight);
			graphics.DrawString(text, StyleSheet.BoundObjectFont, PageEditorColors.ReferenceTextBrush, rect, BasicReportView.TextFormat);
		}

		public List<Node> GetConnectorNodes(ref string disableReason)
		{
			// DataSetId is checked before DataSet is read, so a grid with no data set returns null
			// and sets disableReason.
			var dataSet = Element.Container.DataSetId == null ? null : Element.Container.DataSet;
			if (dataSet == null)
			{
				disableReason = "Report grid is not connected to a valid data set.";
				return null;
			}

			// Each column name is used as both key and label of its node, and every node gets the
			// icon of the data set.
			return dataSet.GetColumnNames().Select(columnName =>
				new Node(columnName, columnName, ImageRegistry.GetEto(dataSet), true, true)).ToList();
		}

		private new BasicReportView ContainerView => (BasicReportView) base.ContainerView;

		public override List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			var extraContexMenuItems = base.GetExtraContextMenuItems(editor, locationX, locationY);

			// For this column at index 2, "Add column left" inserts at 2, which pushes this column
			// to 3, and "Add column right" inserts at 3.
			var columnBeforeIndex = Element.Container.Columns.IndexOf(Element);
			extraContexMenuItems.Add(ContainerView.AddColumnItem("Add column left", columnBeforeIndex));
			extraContexMenuItems.Add(ContainerView.AddColumnItem("Add column right", columnBeforeIndex + 1));
			return extraContexMenuItems;
		}

		public override IMoveableView GetCopy() => new BasicReportColumnView(ContainerView, Replicator.MakeCopy(Element, null, typeof(BasicReport)));

		/// <summary>
		/// The grid must keep at least one column, so its last remaining column cannot be deleted.
		/// </summary>
		public override bool CanBeDeleted() => Element.Container.Columns.Count > 1;

		/// <summary>
		/// Any string is accepted as a column name, and anything else is refused with an empty
		/// message.
		/// </summary>
		public Result Accepts(object obj) => obj is string ? Result.Success() : Result.Failure("");

		public void Drop(object obj, WPoint location)
		{
			// Non-string objects are ignored, and the name is assigned inside PropDo so the change
			// can be undone.
			if (obj is string columnName)
				UndoManager.PropDo(this, "column", () =>
			{
				Element.DataSetColumnName = columnName;
			});
		}

		public IEditableCaption Caption => new MyCaption(this);

		private class MyCaption : EditableCaption<BasicReportColumnView>
		{
			public MyCaption(BasicReportColumnView elementView) : base(elementView)
			{
			}

			public override System.Drawing.Color CaptionColor => System.Drawing.Color.White;

			public override System.Drawing.Color CaptionBackColor => captionBackgroundColor;

			/// <summary>
			/// The rectangle is inset by TEXT_PADDING on every side, so its height is LineHeight -
			/// 2 * TEXT_PADDING.
			/// </summary>
			public override WRectangle CaptionRectangle => new WRectangle(
				View.Rectangle.Left + TEXT_PADDING,
				View.Rectangle.Top + TEXT_PADDING,
				View.Width - 2 * TEXT_PADDING,
				View.ContainerView.LineHeight - 2 * TEXT_PADDING);

			/// <summary>
			/// Only the displayed text falls back to "(Empty caption)", while EditableCaptionText
			/// returns and sets the raw Caption.
			/// </summary>
			public override string CaptionText => StringUtil.WithDefault(View.Element.Caption, "(Empty caption)");

			public override string EditableCaptionText
			{
				get => View.Element.Caption;
				set => View.Element.Caption = value;
			}
		}

		public bool CanInsertElement(IMoveableView view) => view is BasicReportColumnView;

		/// <summary>
		/// A column from the toolbox goes after this column (Index + 1), and a column moved from
		/// the grid takes this column's index. The cast relies on CanInsertElement having accepted
		/// the view.
		/// </summary>
		public void InsertElement(IMoveableView view) => ContainerView.Element.AddMoveColumn(view.Origin == ViewOrigin.Toolbox ? Element.Index + 1 : Element.Index, ((BasicReportColumnView) view).Element);

		/// <summary>
		/// The first column cannot move left, and CanMoveRight below likewise stops the last column
		/// from moving right.
		/// </summary>
		public bool CanMoveLeft() => Element.Index > 0;

		public void MoveLeft()
		{
			UndoManager.Do(this, "move item", () =>
				Element.Container.AddMoveColumn(Element.Index - 1, Element));
		}

		public bool CanMoveRight() => Element.Index < Element.Container.Columns.Count - 1;

		public void MoveRight()
		{
			UndoManager.Do(this, "move item", () =>
				Element.Container.AddMoveColumn(Element.Index + 1, Element));
		}
	}
}
