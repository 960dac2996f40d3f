/*
 * A dialog form spec that shows a tree of nodes and lets the user pick one element of type
 * TElement, with optional None, Edit and New buttons. The constructor records the initial
 * selection and marks its node InitiallyExpanded. CollectControls binds the tree to
 * SelectedElementBase and stores the form, so the button handlers and node activation can call
 * Commit. SelectedElement only has a value when the current base selection is a TElement that
 * passes the selectable filter. OnShown sets ProjectUpdateSwitch.DoNotUpdate and OnClosed clears
 * it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.GeneralSelector
{
    public class GeneralSelectorForm<TElement, TElementBase> : DefaultFormSpec
        where TElement : class, TElementBase
        where TElementBase : class
    {
        private readonly IEnumerable<INode<TElementBase>> nodes;
        /// <summary>
        /// Receives the node path from the root to the selected node. When it returns no element,
        /// the dialog stays open and nothing changes.
        /// </summary>
        private readonly Func<IReadOnlyList<INode<TElementBase>>, Option<TElement>> createElement;
        private readonly bool allowNone;
        private readonly bool allowContextMenu;
        /// <summary>
        /// When null, every TElement counts as selectable.
        /// </summary>
        private readonly Func<TElement, bool> selectable;
        /// <summary>
        /// When null, New is offered whatever is selected; otherwise it is evaluated against
        /// SelectedElement.
        /// </summary>
        private readonly Func<TElementBase, bool> canCreateElement;
        private readonly Func<TElementBase, string> getNewButtonCaption;
        private readonly Option<Action<object>> openDocument;
        private readonly Option<Func<object, bool>> canOpenDocument;

        /// <summary>
        /// Set in CollectControls; OnActivated, OnNewClicked and OnNoneClicked call Commit on it,
        /// so they rely on CollectControls having run first.
        /// </summary>
        private IUIFrameworkForm uiFrameworkForm;

        public GeneralSelectorForm(
            LocalizableString title,
            IEnumerable<INode<TElementBase>> nodes,
            Func<IReadOnlyList<INode<TElementBase>>, Option<TElement>> createElement,
            bool allowNone,
            Action<object> openDocument,
            Func<object, bool> canOpenDocument,
            TElementBase selectedElement = null,
            Func<TElement, bool> selectable = null,
            Func<TElementBase, bool> canCreateElement = null,
            Func<TElementBase, string> getNewButtonCaption = null,
            bool allowContextMenu = false)
        {
            this.nodes = nodes;
            this.createElement = createElement;
            this.allowNone = allowNone;
            this.openDocument = openDocument;
            this.canOpenDocument = canOpenDocument;
            this.selectable = selectable;
            this.canCreateElement = canCreateElement;
            this.getNewButtonCaption = getNewButtonCaption;
            this.allowContextMenu = allowContextMenu;
            Title = title;

            SelectedElementBase = Option.From(selectedElement);
            // Expansion only happens when an initial element was given and is found outside lazy
            // subtrees.
            SelectedElementBase.Do(element => ExpandNodeOf(element, this.nodes));
        }

        private Option<TElementBase> SelectedElementBase { get; set; }

        /// <summary>
        /// Even with a node selected, this has no value when that node is only a TElementBase or is
        /// rejected by selectable.
        /// </summary>
        public Option<TElement> SelectedElement =>
            EnableSelection
                ? SelectedElementBase.Select(baseEl => baseEl as TElement)
                : Option.None;

        public bool Canceled { get; private set; }

        public override int Width => 500;

        private bool EnableSelection => selectable == null
            ? SelectedElementBase.Exists(element => element is TElement)
            : SelectedElementBase.Exists(baseEl => baseEl is TElement element && selectable(element));

        public override string Title { get; }

        private static IEnumerable<ITreeColumn> ColumnProperties => new[] { new IconsAndLabelTreeColumn() };

        public override void CollectControls(IGroup grp, IUIFrameworkForm form)
        {
            uiFrameworkForm = form;

            // The setter stores any selected node object, even one that is not a TElement, so
            // SelectedElementBase can hold values that SelectedElement filters out.
            grp
                .AddTree<TElementBase, IconsAndLabelTreeItemViewModel>(Title, () => ColumnProperties, () => nodes)
                .Get(() => SelectedElementBase.ValueOrDefault())
                .Set(value => SelectedElementBase = Option.From(value))
                .SupportsContextMenu(allowContextMenu)
                .PreloadLazyNodes()
                .OnActivated(_ => OnActivated())
                .AlternateRootNodeBackgroundColor()
                .Height(500)
                .Resizable();
        }

        private void OnActivated()
        {
            // Activating a node that is not a valid selection does nothing instead of committing
            // an unusable result.
            if (EnableSelection)
            {
                // Ok button is default button when enabled, so we can short circuit
                uiFrameworkForm.Commit();
            }
        }

        /// <summary>
        /// The buttons depend on the selection at the moment this lazy sequence is enumerated.
        /// </summary>
        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            if (allowNone)
            {
                yield return new ButtonSpec("None", OnNoneClicked)
                    .AutomationId("Button_None");
            }

            // Edit appears only when canOpenDocument was supplied and accepts the current
            // SelectedElement (or its default when there is none).
            if (canOpenDocument.SelectOrDefault(f => f(SelectedElement.ValueOrDefault())))
            {
                yield return new ButtonSpec("Edit...", () => openDocument.Do(f => f(SelectedElement.ValueOrDefault())))
                    .AutomationId("Button_Edit");
            }

            // Read once so that the condition and the caption use the same selection.
            var selectedElement = SelectedElement;
            if (createElement != null && (canCreateElement == null || selectedElement.SelectOrDefault(canCreateElement)))
            {
                yield return new ButtonSpec(getNewButtonCaption != null ? getNewButtonCaption(selectedElement.ValueOrDefault()) : "New...", () => OnNewClicked())
                    .AutomationId("Button_New");
            }
        }

        private void OnNewClicked()
        {
            // The path comes from SelectedElementBase rather than SelectedElement, so a selected
            // non-TElement node, such as a folder, still supplies a location for the new element.
            var nodePath = GetSelectedNodePath(SelectedElementBase);
            createElement(nodePath)
                .Do(newElement =>
                {
                    SelectedElementBase = newElement;
                    uiFrameworkForm.Commit();
                });
        }

        /// <summary>
        /// Finds the selected node, then repeatedly finds each node's parent by searching again
        /// from the roots, and reverses the list so it runs root first. For a tree A &gt; B &gt; C
        /// with C selected, the list collects [C, B, A] and is returned as [A, B, C]. It is empty
        /// when nothing is selected or the element is not found.
        /// </summary>
        internal IReadOnlyList<INode<TElementBase>> GetSelectedNodePath(Option<TElementBase> selectedElement)
        {
            var selectedNodePath = new List<INode<TElementBase>>();
            Option<INode<TElementBase>> currentNode = selectedElement.Select(value => FindNode(value, nodes));
            if (currentNode.IsNone())
            {
                return selectedNodePath.ReadOnly();
            }

            selectedNodePath.Add(currentNode.Value);

            Option<INode<TElementBase>> parentNode = FindParentNode(currentNode.Value, nodes);
            while (parentNode.HasValue)
            {
                selectedNodePath.Add(parentNode.Value);
                parentNode = FindParentNode(parentNode.Value, nodes);
            }

            selectedNodePath.Reverse();
            return selectedNodePath.ReadOnly();
        }

        /// <summary>
        /// Searches level by level: it checks the whole current level first, then recurses into all
        /// of its children. It returns null when no node's Object equals the needle.
        /// </summary>
        private static INode<TElementBase> FindNode([NotNull] TElementBase needle, IEnumerable<INode<TElementBase>> haystack)
        {
            var nodesHaystack = haystack.ToList();
            var matchingNode = nodesHaystack.FirstOrDefault(n => n.Object.Equals(needle));
            if (matchingNode != null)
            {
                return matchingNode;
            }

            var allChildren = nodesHaystack.SelectMany(n => n.GetChildNodes()).ToList();
            return allChildren.Any() ? FindNode(needle, allChildren) : null;
        }

        /// <summary>
        /// A level-by-level search like FindNode, but children are compared with ==, which for this
        /// interface type means reference identity. Root nodes have no parent, so they yield None,
        /// which ends the loop in GetSelectedNodePath.
        /// </summary>
        private static Option<INode<TElementBase>> FindParentNode([NotNull] INode<TElementBase> needle, IEnumerable<INode<TElementBase>> haystack)
        {
            var nodesHaystack = haystack.ToList();
            var matchingNode = nodesHaystack.FirstOrDefault(n => n.GetChildNodes().Any(c => c == needle));
            if (matchingNode != null)
            {
                return Option.Some(matchingNode);
            }

            var allChildren = nodesHaystack.SelectMany(n => n.GetChildNodes()).ToList();
            return allChildren.Any() ? FindParentNode(needle, allChildren) : Option.None;
        }

        private void OnNoneClicked()
        {
            SelectedElementBase = default;
            uiFrameworkForm.Commit();
        }

        public override void OnCancelPressed()
        {
            // Lets callers distinguish a cancelled dialog from one committed through None.
            Canceled = true;
        }

        public override void OnShown(IUIFrameworkForm form)
        {
            // Paired with OnClosed, which resets the switch.
            ProjectUpdateSwitch.DoNotUpdate = true;
        }

        public override void OnClosed()
        {
            ProjectUpdateSwitch.DoNotUpdate = false;
        }

        /// <summary>
        /// Depth-first search that stops at the first node whose Object equals the element and
        /// marks only that node as InitiallyExpanded. Lazy nodes are not searched into, so an
        /// element inside a lazy subtree is never expanded.
        /// </summary>
        private static void ExpandNodeOf(TElementBase element, IEnumerable<INode<TElementBase>> nodes)
        {
            bool Recurse(IEnumerable<INode<TElementBase>> _nodes)
            {
                foreach (var node in _nodes)
                {
                    if (node.Object.Equals(element))
                    {
                        node.InitiallyExpanded = true;
                        return true;
                    }
                    if (!node.IsLazy && node.HasChildren(false) && Recurse(node.GetChildNodes()))
                    {
                        return true;
                    }
                }

                return false;
            }

            _ = Recurse(nodes);
        }
    }
}
