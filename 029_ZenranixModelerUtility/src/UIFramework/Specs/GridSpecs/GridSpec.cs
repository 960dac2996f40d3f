/*
 * Shows a list of objects as a grid inside a property panel. Its string value is a summary of the
 * item count, such as "(3 items)". An optional Selection pointer links the grid's selection to
 * caller state in both directions. Changes made in the grid trigger RebuildContents, and each
 * update pushes the tracked selection back into the grid.
 */
using Zenranix.Common;
namespace Zenranix.Modeler.Utility.UIFramework.Specs.GridSpecs
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Forms;
    using Zenranix.Modeler.Utility.Forms.PropertyGrid;
    using Zenranix.Modeler.Utility.Grids;

    public class GridSpec<T> : FluentPropertySpec<string, GridSpec<T>>
        where T : class
    {
        /// <summary>
        /// Returned for an empty list and also used as the default value.
        /// </summary>
        private const string NONE = "(none)";
        private readonly Func<IEnumerable<T>> getObjects;
        private readonly Action<GridConfig<T>> initGrid;
        private readonly int height;
        /// <summary>
        /// Null unless TrackSelection was called with a pointer or a list. While it is null,
        /// selection is not synchronised in either direction.
        /// </summary>
        private Pointer<IEnumerable<T>> Selection { get; set; }
        /// <summary>
        /// Compared in InnerEquals alongside the delegates, set through InitLambdaTarget.
        /// </summary>
        private object Equatable { get; set; }

        /// <summary>
        /// The grid fills its panel without a label. The getter produces the count summary, and the
        /// editor type is GridUITypeEditor&lt;T&gt;.
        /// </summary>
        public GridSpec(string name, Func<IEnumerable<T>> getObjects, Action<GridConfig<T>> initGrid, int height)
            : base(name)
        {
            this.getObjects = getObjects;
            this.initGrid = initGrid;
            this.height = height;

            this.ShowLabel(false);
            Getter = GetDefaultStringProperty;
            DefaultValue(NONE);
            this.EditorType = typeof(GridUITypeEditor<T>);
        }

        public IEnumerable<T> GetObjects()
        {
            return getObjects();
        }

        public void InitGrid(GridConfig<T> config)
        {
            initGrid(config);
        }

        private static Grid GetGridFromControl(Control innerControl)
        {
            return (Grid)innerControl;
        }

        internal override Control CreateInnerControl(IPropertiesControl propertiesControl)
        {
            var grid = new Grid();
            grid.Init(getObjects, initGrid);
            // The configured height is scaled for the display DPI.
            grid.Height = GraphicsUtil.FixForDpi(height);
            // initialSelection is set only by TrackSelection(T) and stays at the default value of
            // T otherwise.
            grid.SelectObject(initialSelection);
            grid.SomethingChanged += propertiesControl.RebuildContents;
            if (Selection != null)
            {
                // Grid selection is reported back only when a tracked Selection exists.
                grid.SelectionChanged += () => SelectionChanged(grid, propertiesControl);
            }

            return grid;
        }

        /// <summary>
        /// Writes to the tracked selection and rebuilds only when the sequence actually differs, so
        /// an unchanged selection causes no rebuild.
        /// </summary>
        private void SelectionChanged(Grid grid, IPropertiesControl control)
        {
            var selection = grid.GetSelectedObjects().Cast<T>().ToList();

            if (!Selection.Get().SequenceEqual(selection))
            {
                Selection.Set(selection);
                control.RebuildContents();
            }
        }

        /// <summary>
        /// Enabled follows the editable field directly, so unlike IsEditable it does not depend on
        /// a Setter. Objects are selected in the grid only when the tracked selection differs from
        /// the current one, and then the grid is rebuilt.
        /// </summary>
        internal override void UpdateInnerControl(IPropertiesControl propertiesControl, Control innerControl)
        {
            var grid = GetGridFromControl(innerControl);
            grid.Enabled = editable;
            if (Selection != null)
            {
                var oldSelection = grid.GetSelectedObjects().Cast<T>().ToList();
                var newSelection = Selection.Get().ToList();
                if (!newSelection.SequenceEqual(oldSelection))
                {
                    grid.SelectObjects(newSelection);
                }
            }

            grid.Rebuild();
        }

        /// <summary>
        /// The base commit runs first, then any pending edit in the grid is committed.
        /// </summary>
        internal override void CommitEdit()
        {
            base.CommitEdit();
            var grid = GetGridFromControl(this.FocusControl);
            grid.CommitEdit();
        }

        /// <summary>
        /// The data source and grid-init delegates are compared through FuncUtil, together with the
        /// height and Equatable.
        /// </summary>
        protected override bool InnerEquals(PropertySpec<string> otherPropertySpec)
        {
            var that = otherPropertySpec as GridSpec<T>;

            return that != null
                   && FuncUtil.CompareDelegates(that.getObjects, this.getObjects)
                   && FuncUtil.CompareDelegates(that.initGrid, this.initGrid)
                   && that.height == this.height
                   && object.Equals(this.Equatable, that.Equatable);
        }

        /// <summary>
        /// getObjects is enumerated on every call. For example, 0 objects give "(none)", 1 gives
        /// "(1 item)" and 3 give "(3 items)".
        /// </summary>
        private string GetDefaultStringProperty()
        {
            var count = getObjects().Count();
            switch (count)
            {
                case 0:
                    {
                        return NONE;
                    }

                case 1:
                    {
                        return "(1 item)";
                    }

                default:
                    {
                        return "(" + count + " items)";
                    }
            }
        }

        /// <summary>
        /// The object is compared in InnerEquals, so two specs that are otherwise alike can be told
        /// apart by it.
        /// </summary>
        public GridSpec<T> InitLambdaTarget(object equatable)
        {
            this.Equatable = equatable;
            return this;
        }

        private T initialSelection;

        [PublicAPI]
        public GridSpec<T> TrackSelection(T initialSelection)
        {
            this.initialSelection = initialSelection;
            return this;
        }

        [PublicAPI]
        public GridSpec<T> TrackSelection(Pointer<T> _selection)
        {
            // Adapts a single-value pointer to a sequence. Reading gives an empty sequence or one
            // item. Writing keeps the first item, or the default value of T when the selection is
            // empty.
            Selection =
                PointerUtil.New<IEnumerable<T>>(
                    () => _selection.Get().Apply(s => s.Singleton(), Enumerable.Empty<T>()),
                    v => _selection.Set(v.FirstOrDefault()));
            return this;
        }

        [PublicAPI]
        public GridSpec<T> TrackSelection(IList<T> _selection)
        {
            // Reading returns the caller's list itself. Writing clears and refills that same list
            // instance instead of replacing it.
            Selection = PointerUtil.New<IEnumerable<T>>(() => _selection, 
                    v =>
                        {
                            _selection.Clear();
                            _selection.AddRange(v);
                        });
            return this;
        }
    }
}
