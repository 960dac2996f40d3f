/*
 * Holds the shared view behaviour for outgoing flows of a split. It supplies "Move left" and "Move
 * right" context menu items with Ctrl+Left and Ctrl+Right shortcuts. Each move runs inside an undo
 * step, and the item is enabled only when the model says the move is possible. Subclasses can add
 * items around these by overriding GetExtraContextMenuItems.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    /// <summary>
    /// Delivers default behavior for outgoing flows.
    /// </summary>
    public abstract class OutcomeView<T> : WorkflowElementView<T>, IContextMenu, IMoveLeftRight where T : Outcome
    {
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="element">Represented element in the model.</param>
        protected OutcomeView(T element) : base(element)
        {
        }

        /// <inheritdoc />
        public virtual List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            // Enabled states are worked out when the menu is built, so an outcome already at the
            // leftmost position shows "Move left" greyed out.
            return new List<MenuItemModel>
            {
                new ActionMenuItemModel("Move left", MoveLeft,
                    shortcut: Eto.Forms.Keys.Control | Eto.Forms.Keys.Left, enabled: CanMoveLeft()),
                new ActionMenuItemModel("Move right", MoveRight,
                    shortcut: Eto.Forms.Keys.Control | Eto.Forms.Keys.Right,
                    enabled: CanMoveRight())
            };
        }

        /// <inheritdoc />
        public bool CanMoveLeft()
        {
            // Both checks pass straight through to the model, so the menu and any IMoveLeftRight
            // caller apply the same rule.
            return Element.CanMoveLeft();
        }

        /// <inheritdoc />
        public void MoveLeft()
        {
            // Wrapping the move in UndoManager.Do records it as a single undoable step named "move
            // outcome left"; the right move below works the same way.
            UndoManager.Do(Element, "move outcome left", () => { Element.MoveLeft(); });
        }

        /// <inheritdoc />
        public bool CanMoveRight()
        {
            return Element.CanMoveRight();
        }

        /// <inheritdoc />
        public void MoveRight()
        {
            UndoManager.Do(Element, "move outcome right", () => { Element.MoveRight(); });
        }
    }
}
