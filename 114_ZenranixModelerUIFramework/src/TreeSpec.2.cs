/*
 * Declares a tree view field for a form. The spec holds a node factory and display options. The
 * Eto path builds a Tree whose TreeViewModel is seeded with fresh nodes and with the current value
 * as selection. When the form rebuilds, UpdateInnerControl keeps the existing tree, reloads its
 * nodes and moves the selection and activation handlers from the old spec to this one. Selecting a
 * node writes its object back as the value and asks the owning control to rebuild. The Windows
 * Forms overrides throw, so only Eto.Forms dialogs can host it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.UIFramework
{
    public class TreeSpec<TElement> : FluentPropertySpec<TElement, TreeSpec<TElement>> where TElement : class
    {
        /// <summary>
        /// Height used when the constructor receives none.
        /// </summary>
        private const int PERFECT_TREE_HEIGHT = 200;

        [NotNull] private readonly Func<IEnumerable<INode<TElement>>> getNodes;
        [CanBeNull] private readonly ISelectionStrategy selectionStrategy;
        private readonly bool showFilter;
        private readonly bool showToolbar;
        private readonly bool showToolbarLabels;
        /// <summary>
        /// Null means PERFECT_TREE_HEIGHT is used; zero is accepted.
        /// </summary>
        private readonly int? height;

        private Action activatedAction;
        /// <summary>
        /// Set by the latest create or update call; OnSelectionChanged uses it to trigger a
        /// rebuild.
        /// </summary>
        private IUIFrameworkControl uiFrameworkControl;


        public TreeSpec([NotNull] string name, [NotNull] Func<IEnumerable<INode<TElement>>> getNodes, bool showToolbar = true, bool showToolbarLabels = true,
                        bool showFilter = true, ISelectionStrategy selectionStrategy = null, int? height = null) : base(name)
        {
            Validate.ArgumentNotNull(getNodes, nameof(getNodes));
            // A null height is allowed; e.g. -1 is rejected while 0 passes.
            Validate.Argument(height == null || height >= 0, nameof(height), "Height of a tree cannot be negative.");
            this.selectionStrategy = selectionStrategy;
            this.getNodes = getNodes;
            this.showToolbar = showToolbar;
            this.showToolbarLabels = showToolbarLabels;
            this.showFilter = showFilter;
            this.height = height;
            // The tree is shown without a label unless a later fluent call changes that.
            ShowLabel(false);
        }


        /// <summary>
        /// Grows vertically only when the spec is resizable.
        /// </summary>
        internal override bool StretchVertically => IsResizable;

        internal override Eto.Forms.Control CreateInnerControl(IUIFrameworkControlInner propertiesControl)
        {
            uiFrameworkControl = propertiesControl;
            // Nodes and the selected element are read once here. Selection and activation handlers
            // are attached only in UpdateInnerControl.
            Tree<TElement> treeControl = new Tree<TElement>(new TreeViewModel<TElement>(selectionStrategy)
            {
                Nodes = getNodes(),
                SelectedElement = GetValue(),
                ShowFilter = showFilter,
                ShowToolbar = showToolbar,
                ShowToolbarLabels = showToolbarLabels
            });
            treeControl.Height = height ?? PERFECT_TREE_HEIGHT;
            return treeControl;
        }

        internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Eto.Forms.Control innerControl, FormElement oldElement)
        {
            uiFrameworkControl = propertiesControl;
            Tree<TElement> treeControl = innerControl as Tree<TElement>;
            if (treeControl == null)
            {
                // A control of another type is left as is, and no handlers are attached to it.
                return;
            }
            TreeViewModel<TElement> viewModel = treeControl.ViewModel;
            // Nodes are fetched again from the factory on every update.
            viewModel.Nodes = getNodes();
            if (oldElement is TreeSpec<TElement> oldTree)
            {
                // Detaching the previous spec's handlers first leaves exactly one pair attached,
                // so events never reach an outdated spec.
                viewModel.SelectionChanged -= oldTree.OnSelectionChanged;
                viewModel.Activated -= oldTree.OnTreeActivated;
            }
            viewModel.SelectionChanged += OnSelectionChanged;
            viewModel.Activated += OnTreeActivated;
        }


        private void OnSelectionChanged(object sender, IEnumerable<INode<TElement>> selectedNodes)
        {
            // Only the first selected node counts, and an empty selection stores null. Rebuilding
            // afterwards lets the other fields react to the new value.
            SetValue(selectedNodes.FirstOrDefault()?.Object);
            uiFrameworkControl.RebuildContents();
        }

        private void OnTreeActivated(IEnumerable<INode<TElement>> nodes)
        {
            activatedAction?.Invoke();
        }


        protected override bool InnerEquals(PropertySpec<TElement> other)
        {
            // Specs are equal when both selection strategies share a runtime type, FuncUtil finds
            // the node delegates equal and every display option matches. The activation action and
            // the current value are not compared.
            if (other is TreeSpec<TElement> otherTree && IsSameStrategy(selectionStrategy, otherTree.selectionStrategy) && FuncUtil.CompareDelegates(otherTree.getNodes, getNodes) &&
                showToolbar == otherTree.showToolbar && showToolbarLabels == otherTree.showToolbarLabels && showFilter == otherTree.showFilter && height == otherTree.height)
            {
                return true;
            }
            return false;
        }

        private static bool IsSameStrategy(ISelectionStrategy strategy1, ISelectionStrategy strategy2)
        {
            if (strategy1 == null && strategy2 == null)
            {
                return true;
            }
            if (strategy1 == null || strategy2 == null)
            {
                return false;
            }
            // Compares runtime types only, so two instances of one strategy class count as the
            // same.
            return strategy1.GetType() == strategy2.GetType();
        }


        public TreeSpec<TElement> OnActivated(Action action)
        {
            // Replaces any earlier action; only one is kept.
            activatedAction = action;
            return this;
        }


        protected override System.Windows.Forms.Control CreateInnerControl(UIFrameworkControl propertiesControl)
        {
            throw new NotImplementedException("Tree controls are only supported in Eto.Forms dialogs.");
        }

        internal override void UpdateInnerControl(UIFrameworkControl propertiesControl, System.Windows.Forms.Control innerControl)
        {
            throw new NotImplementedException("Tree controls are only supported in Eto.Forms dialogs.");
        }
    }
}
