/*
 * Draws and edits one row of a layout grid inside its LayoutGridView. The row view accepts other
 * row views dropped onto it and inserts them into the owning grid's Rows list. It also offers
 * context tasks to insert template rows above or below, edit visibility conditions and run
 * template actions. Moving up or down goes through UndoManager so each step can be undone, with
 * the target position recomputed from the row's current index.
 */
using System;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.DropZones;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutGrids
{
	internal class LayoutGridRowView : MoveableView<LayoutGridRow>, IDropZone, IMoveUpDown
	{
	    public LayoutGridRowView(LayoutGridView container, LayoutGridRow row)
			: base(container, row)
		{
		}

		public override IMoveableView GetCopy()
		{
			return new LayoutGridRowView((LayoutGridView)ContainerView, Zenranix.Modeler.Common.Replicator.MakeCopy(Element, null, typeof(LayoutGrid)));
		}

		public override void Paint(Graphics graphics)
		{
		    base.Paint(graphics);
			// A strip of header width along the row's left edge marks rows that carry visibility
			// conditions.
			var conditionColorRectangle =  new Rectangle( Rectangle.X,  Rectangle.Y, LayoutGridView.HEADER_SIZE, Rectangle.Height);

            if (Element.GetConditions().Any())
            {
                ConditionallyWidgetViewHelper.FillConditionRectangle(graphics, conditionColorRectangle);
                graphics.DrawLine(FormsDraw.LinePen, conditionColorRectangle.Left, conditionColorRectangle.Top, conditionColorRectangle.Left, conditionColorRectangle.Bottom);
			}
		}

		public bool CanInsertElement(IMoveableView view)
		{
			return (view is LayoutGridRowView);
		}

		public void InsertElement(IMoveableView view)
		{
		    var rowView = (LayoutGridRowView) view;

            var index = Element.Container.Rows.IndexOf(Element);
			// Rows from the toolbox go after this row, while moved rows take its place: with this
			// row at index 2, a toolbox row lands at 3 and a moved row at 2.
			var insertIndex = view.Origin == ViewOrigin.Toolbox ? index + 1: index;

            DropZoneUtil.InsertElement(rowView, Element, () => Element.Container.InsertOrMoveRow(insertIndex, rowView.Element));
		}

        public void RegisterTasks(Zenranix.Modeler.Common.Tasks.TaskRegistry registry, Zenranix.Modeler.Common.ITabbedEditor tabbedEditor, Point location)
		{
			// The index is fixed when the menu is built; currentRow is this row and is passed
			// along with the insert position.
			var myIndex = Element.Container.Rows.IndexOf(Element);
		    var layoutGridView = (LayoutGridView) ContainerView;
		    var currentRow = Element.Container.Rows[myIndex];

            registry.RegisterCategory("Add row", 30);

            registry.RegisterAction("Insert row above",
                () => layoutGridView.InsertRowFromTemplate(myIndex, currentRow),
                "Add row");

            registry.RegisterAction("Insert row below",
                () => layoutGridView.InsertRowFromTemplate(myIndex + 1, currentRow),
                "Add row");            

            ConditionallyVisibleUtil.RegisterTasks(registry, Element);

            TemplateHelper.RegisterTasks(this, registry);
        }

        public bool CanMoveUp()
        {
            // The first row, at index 0, cannot move up.
            return Element.Container.Rows.IndexOf(Element) > 0;
        }

        public void MoveUp()
        {
            // The index is read when the undoable action runs, so the row moves one place towards
            // the start from wherever it is at that moment.
            UndoManager.Do(Element, "move row up", () => Element.Container.InsertOrMoveRow(Element.Container.Rows.IndexOf(Element) - 1, Element));
        }

        public bool CanMoveDown()
        {
            // With 3 rows, only the rows at indexes 0 and 1 can move down.
            return Element.Container.Rows.IndexOf(Element) < Element.Container.Rows.Count - 1;
        }

        public void MoveDown()
        {
            UndoManager.Do(Element, "move row down", () => Element.Container.InsertOrMoveRow(Element.Container.Rows.IndexOf(Element) + 1, Element));
        }
	}
}
