/*
 * Extends the tree grid so that a derived control can reach extra platform operations: layout
 * refresh, adorners, line scrolling, scroll position and indentation settings. Each such member
 * forwards straight to the platform handler, cast to the interface nested at the end. Derived
 * classes supply their own clear-selection and scroll-to-selection behaviour. The explicit
 * interface members expose inherited tree grid members through ITreeControl, which is what the
 * keyboard handler works against.
 */
using System;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Tree
{
    /// <summary>
    /// Eto builds this control's platform handler from whatever is registered for this interface
    /// type, which the typed Handler property below relies on.
    /// </summary>
    [Handler(typeof(ITreeControlBaseHandler))]
    public abstract class TreeControlBase : TreeGridView, ITreeControl
    {
        #region Methods that manipulate the TreeControl

        public abstract void ClearSelection();
        public abstract void ScrollToSelection();
        #endregion

        /// <summary>
        /// Hides the inherited Handler with a cast, so every forwarding member fails if the
        /// platform handler does not implement this interface.
        /// </summary>
        public new ITreeControlBaseHandler Handler => (ITreeControlBaseHandler) base.Handler;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S1133:Deprecated code should be removed",
            Justification = "Handlers need to access this property.")]
        protected void UpdateContentLayout()
        {
            // TreeControl calls this last in its refresh, after reloading data and restoring
            // focus.
            Handler.UpdateContentLayout();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S1133:Deprecated code should be removed",
            Justification = "Handlers need to access this property.")]
        protected void SetupAdorners()
        {
            // TreeControl calls this once all its grid columns have been added.
            Handler.SetupAdorners();
        }

        #region Passthrough and proxy properties

        public double VerticalScrollPosition
        {
            get => Handler.VerticalScrollPosition;
            set => Handler.VerticalScrollPosition = value;
        }

        [UsedImplicitly]
        public bool ShowLevelIndicators
        {
            get => Handler.ShowLevelIndicators;
            set => Handler.ShowLevelIndicators = value;
        }

        [UsedImplicitly]
        public bool ReduceFirstLevelIndentation
        {
            get => Handler.ReduceFirstLevelIndentation;
            set => Handler.ReduceFirstLevelIndentation = value;
        }

        [UsedImplicitly]
        public bool IncreaseFirstLevelIndentation
        {
            get => Handler.IncreaseFirstLevelIndentation;
            set => Handler.IncreaseFirstLevelIndentation = value;
        }

        public bool AlternateRootNodeBackgroundColor
        {
            get => Handler.AlternateRootNodeBackgroundColor;
            set => Handler.AlternateRootNodeBackgroundColor = value;
        }

        #endregion Passthrough and proxy properties

        public void ScrollLineUp()
        {
            Handler.LineUp();
        }

        public void ScrollLineDown()
        {
            Handler.LineDown();
        }

        #region Implementation of Interface

        ContextMenu ITreeControl.ContextMenu => ContextMenu;
        /// <summary>
        /// Explicit implementations keep these inherited members off the public surface while
        /// letting handlers work through ITreeControl.
        /// </summary>
        ITreeGridItem ITreeControl.SelectedItem => this.SelectedItem;
        ITreeGridStore<ITreeGridItem> ITreeControl.DataStore => DataStore;
        void ITreeControl.ReloadItem(ITreeGridItem item) => this.ReloadItem(item);

        #endregion Implementation of Interface

        
        public interface ITreeControlBaseHandler : Control.IHandler
        {
            /// <summary>
            /// The mouse handler subscribes to these two events: a press on empty space clears the
            /// selection, and a secondary-button release shows the context menu.
            /// </summary>
            event EventHandler<MouseEventArgs> WhitespaceMouseDown;
            event EventHandler<MouseEventArgs> WhitespaceMouseUp;

            double VerticalScrollPosition { get; set; }
            bool ShowLevelIndicators { get; set; }
            bool ReduceFirstLevelIndentation { get; set; }
            bool IncreaseFirstLevelIndentation { get; set; }
            /// <summary>
            /// The keyboard handler reads this and skips all key handling while a cell is being
            /// edited.
            /// </summary>
            bool IsEditing { get; }
            bool AlternateRootNodeBackgroundColor { get; set; }

            void SetupAdorners();

            void UpdateContentLayout();
            void LineUp();
            void LineDown();
        }
    }
}
