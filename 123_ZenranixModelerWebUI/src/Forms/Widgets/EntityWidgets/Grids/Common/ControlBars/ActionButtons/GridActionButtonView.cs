/*
 * Lets a grid control bar's action button act as a connector and drag-drop target. Drops and
 * task-menu edits both write back to the button's Action. Target checks and node lookup come from
 * SelectorUtil, and new actions are built by ClientActionUtil.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Resources;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.ActionButtons
{
    #region Views

    #endregion
    class GridActionButtonView : GridControlBarButtonView<GridActionButton>, IConnectorTarget, IDragDropTarget
    {
        public GridActionButtonView(GridControlBarView container, GridActionButton element)
            : base(container, element)
        {
        }

        #region IConnectorTarget Members

        /// <summary>
        /// Returns the nodes SelectorUtil lists as action targets for this button; disableReason is
        /// never assigned here.
        /// </summary>
        public List<Node> GetConnectorNodes(ref string disableReason)
        {
            return SelectorUtil.GetActionTargetNodes(Element, true);
        }

        #endregion

        #region IDragDropTarget Members
        public Result Accepts(object obj)
        {
            return SelectorUtil.IsValidActionTarget(Element, obj);
        }
        public void Drop(object obj, Point location)
        {
            // The whole replacement runs as one undoable step labelled with the dropped object's
            // type. The new action built from obj is handed to the setter through
            // ObjectUtil.Apply.
            UndoManager.Do(Element, "drop " + Description.Type(obj, true), () =>
                ObjectUtil.Apply(ClientActionUtil.CreateActionFrom(Element, obj), v => Element.Action = v, null));
        }
        #endregion

        public override void RegisterTasks(TaskRegistry registry, ITabbedEditor tabbedEditor, Point location)
        {
            // This pointer mirrors the one the form builds, so task commands edit Element.Action
            // directly.
            var pointer = PointerUtil.New(() => Element.Action, v => Element.Action = v);

            ClientActionUtil.RegisterTasks(registry, pointer, false);

            // Action tasks are registered before the base class adds its own.
            base.RegisterTasks(registry, tabbedEditor, location);
        }
    }
}
