/*
 * Base for tree cells whose content sits in an InteractiveCellContentPanel, which forwards mouse
 * events to a TreeControlMouseHandler. Init must run before cells are created, because the mouse
 * subscriptions call through the handler that Init builds. Subclasses supply the content through
 * CreateCellContent and may wrap the panel through WrapCellContent. The view model supplies the
 * drop permission and the filter text used for highlighting.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Tree
{
    public abstract class InteractiveCell<TElement> : CustomCell, ICustomTreeCell<TElement>
        where TElement : class
    {
        protected TreeControlMouseHandler<TElement> treeControlMouseHandler;
        protected bool allowDrop;
        [CanBeNull] private TreeViewModel<TElement> viewModel;

        public void Init(TreeControl<TElement> treeControl, [NotNull] TreeViewModel<TElement> _viewModel)
        {
            treeControlMouseHandler = new TreeControlMouseHandler<TElement>(treeControl, _viewModel);
            allowDrop = _viewModel.AllowDragDrop;
            viewModel = _viewModel;
        }

        protected sealed override Control OnCreateCell(CellEventArgs args)
        {
            var panel = new InteractiveCellContentPanel();

            // The lambdas read the handler field when the event fires, not when they subscribe.
            panel.MouseMove += (s, e) => InvokeMouseAction(s, e, treeControlMouseHandler.OnTreeItemMouseMove);
            panel.MouseLeave += (s, e) => InvokeMouseAction(s, e, treeControlMouseHandler.OnTreeItemMouseLeave);
            panel.MouseDown += (s, e) => InvokeMouseAction(s, e, treeControlMouseHandler.OnTreeItemMouseDown);
            panel.MouseUp += (s, e) => InvokeMouseAction(s, e, treeControlMouseHandler.OnTreeItemMouseUp);
            panel.MouseDoubleClick += (s, e) => InvokeMouseAction(s, e, treeControlMouseHandler.OnTreeItemMouseDoubleClick);

            panel.Content = CreateCellContent(panel, args);

            return WrapCellContent(panel);
        }

        [NotNull]
        protected abstract Control CreateCellContent(Panel panel, CellEventArgs args);

        [NotNull]
        protected virtual Control WrapCellContent(Panel panel)
        {
            return panel;
        }

        protected void InvokeMouseAction(object s, MouseEventArgs e, Action<MouseEventArgs> action)
        {
            // The sender is either the panel itself or a direct child of it; for any other sender
            // interactivePanel is null and the event is still forwarded.
            var interactivePanel = s as InteractiveCellContentPanel ?? ((Control) s).Parent as InteractiveCellContentPanel;
            // Events from a panel whose native control is not visible are dropped.
            if (interactivePanel != null && !interactivePanel.IsNativeControlVisible)
            {
                return;
            }

            // The mouse handler converts the location, then new args are built with that point and
            // the original buttons, modifiers, delta and pressure.
            var pointF = treeControlMouseHandler.TransformEventLocation(s, e);
            action(new MouseEventArgs(e.Buttons, e.Modifiers, pointF, e.Delta, e.Pressure));
        }

        /// <summary>
        /// Null when there is no view model or no filter text; otherwise the filter text with
        /// surrounding whitespace removed.
        /// </summary>
        protected string HighlightText => viewModel?.FilterText?.Trim();
        /// <summary>
        /// False until Init has set the view model.
        /// </summary>
        protected bool UseHighlightLabel => viewModel?.ShowFilter ?? false;
    }
}
