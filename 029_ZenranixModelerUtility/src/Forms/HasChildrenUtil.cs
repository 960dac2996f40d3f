/*
 * Walks a tree of IHasChildren nodes to reach the FormElement nodes inside it. GetChildren filters
 * those elements by Target flags. ForEach passes an action either to an element or down to each
 * child.
 */
namespace Zenranix.Modeler.Utility.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JetBrains.Annotations;
    using Zenranix.Modeler.Utility;

    static class HasChildrenUtil
    {
        /// <summary>
        /// The FormElement cast decides, through Apply, whether the child itself is yielded as a
        /// one-item sequence or whether the walk recurses into that child's own element children.
        /// </summary>
        public static IEnumerable<FormElement> ElementChildren(this IHasChildren hasChildren)
        {
            return hasChildren.Children.SelectMany(c => (c as FormElement).Apply(e => e.Singleton(), c.ElementChildren()));
        }

        public static IEnumerable<FormElement> GetChildren(this IHasChildren hasChildren, Target target)
        {
            // An element passes when any flag overlaps. For example, an element with Target A|B
            // passes a query for B.
            return hasChildren.ElementChildren().Where(e => (e.Target & target) != 0);
        }

        /// <summary>
        /// A node that is itself a FormElement handles the call. Any other node passes the target
        /// and action on to each of its children.
        /// </summary>
        internal static void ForEach<T>(this IHasChildren hasChildren, Target target, Action<T> action)
            where T : class
        {
            var element = hasChildren as FormElement;
            if (element != null)
            {
                element.ForEach(target, action);
            }
            else
            {
                foreach (var child in hasChildren.Children)
                {
                    child.ForEach(target, action);
                }
            }
        }
    }
}
