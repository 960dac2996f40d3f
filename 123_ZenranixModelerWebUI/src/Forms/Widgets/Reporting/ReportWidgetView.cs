/*
 * Base view for report widgets in the form designer that lets a widget be linked to a data set in
 * three ways: a connector listing data-set documents, dragging a data set onto the widget, and
 * context-menu entries to open or pick one. Each change to the link assigns the element's
 * DataSetId inside an undo step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting
{
   internal abstract class ReportWidgetView<TWidget> :
      WidgetView<TWidget>,
      IConnectorTarget,
      IDragDropTarget,
      IContextMenu where TWidget : ReportWidget
   {
      protected ReportWidgetView(IFormsContainerView container, TWidget widget) : base(container, widget) {}

      #region IConnector / IDragDropTarget Members

      List<Node> IConnectorTarget.GetConnectorNodes(ref string disableReason)
      {
         // Offers the IDataSet documents found from the element as connector targets.
         return Trees.GetDocumentNodes<IDataSet>(Element, true);
      }

      Result IDragDropTarget.Accepts(object obj)
      {
         // Any object that is not an IDataSet is refused with this message.
         return Result.Conditional(obj is IDataSet, "Report charts only accept data sets.");
      }

      void IDragDropTarget.Drop(object obj, Point location)
      {
         // Drop takes any object, so the type is checked again and anything else is ignored; the
         // undo label uses the dropped object's type description.
         if (obj is IDataSet)
            UndoManager.Do(Element, "drop " + Description.Type(obj),
                           () => { Element.DataSetId = ((IDataSet)obj).Identifier; });
      }

      #endregion

      #region IContextMenu Members

      public virtual List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor formbuilder, int locationX, int locationY)
      {
         var rs = new List<MenuItemModel>();

         // The label shows the current id in parentheses, e.g. "Go to data set (Orders)" for id
         // Orders; the final flag is true only when an id is set and it resolves to an object.
         rs.Add(new ActionMenuItemModel(
                   "Go to data set" +
                   (Element.DataSetId == null ? "" : string.Format(" ({0})", Element.DataSetId)),
                   () => DocumentUtil.Edit(IdentifierUtil.Resolve(Element.DataSetId, Element)),
                   null,null,
                   Keys.None,
                   Element.DataSetId != null && IdentifierUtil.Resolve(Element.DataSetId,Element)!=null));
         rs.Add(new ActionMenuItemModel("Select data set…", SelectDataSet));

         return rs;
      }

      private void SelectDataSet()
      {
         // The picker starts at the currently linked data set, or at nothing when no id is set.
         var result=CommonSelectors.SelectDocument<IDataSet>(Element,Element.DataSetId == null ? null : IdentifierUtil.Resolve(Element.DataSetId,Element));
         // Without a value nothing changes; a value that is itself null clears the link, because
         // ?. then yields a null id.
         if(result.HasValue)
            UndoManager.Do(Element,"set data set", ()=>{Element.DataSetId=result.Value?.Identifier;});
      }

      #endregion
   }
}
