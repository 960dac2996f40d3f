/*
 * Helpers over the view tree: hit testing, sibling lookup, container-chain checks, and insertion
 * into a drop zone followed by a rebuild of the owning form. Containment is found by following
 * ContainerView links upward, and insertion checks the rebuilt form to tell whether the element
 * actually arrived.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.FormEditorControls
{
    public static class ViewExtensions
    {
        /// <summary>
        /// Returns the deepest selectable view containing the point. Outside the bounds only a form
        /// view returns itself, so the root never yields null. The first child that hits wins, and
        /// if that child cannot be selected, the container is returned instead.
        /// </summary>
        public static IView GetViewAt(this IView view, Point location)
        {
            if (!view.Rectangle.Contains(location))
            {
                return view is IFormView ? view : null;
            }
            
            if (view is IContainerView cv)
            {
                var childViews = cv.GetChildren(true).SelectNotNull(c => c.GetViewAt(location));
                var fromChildren = childViews.FirstOrDefault();
                return fromChildren?.CanBeSelected == true ? fromChildren : view;
            }

            return view;
        }

        public static IView NextSibling(this IView view)
        {
            if (view?.ContainerView == null)
            {
                return null;
            }
            
            // If the view is not among its container's children, IndexOf gives -1 and the first
            // sibling is returned; the last child gives null.
            var siblings = (view.ContainerView.GetChildren(true)).ToList();
            var indexOfView = siblings.IndexOf(view);
            var indexOfSibling = indexOfView + 1;
            return indexOfSibling >= siblings.Count ? null : siblings[indexOfSibling];
        }

        public static IEnumerable<IView> GetVisibleChildren(this IView view)
        {
            return view is IContainerView cv ? cv.GetVisibleChildren() : Enumerable.Empty<IView>();
        }

        public static IEnumerable<IView> GetAllChildren(this IView view)
        {
            return view is IContainerView cv ? cv.GetAllChildren() : Enumerable.Empty<IView>();
        }

        public static bool IsContainedBy(this IView view, IView maybeContainerView)
        {
            return maybeContainerView is IContainerView cv && view.IsContainedBy(cv);
        }

        public static bool IsContainedBy(this IView view, IContainerView containerView)
        {
            // Walks up the container chain recursively: true for a direct or indirect container,
            // false once the chain ends without a match.
            return view.ContainerView == containerView || view.ContainerView?.IsContainedBy(containerView) == true;
        }

        public static IEnumerable<T> GetContainingViews<T>(this IView view)
        {
            return view.Repeat(t => t.ContainerView).OfType<T>();
        }

        public static bool InsertElement(IDropZone dropZone, IMoveableView subject, bool selectElement = true)
        {
            var formView = FindFormView(dropZone);

            dropZone.InsertElement(subject);
            
            formView?.RebuildView();

            // Success is judged by finding an equal child in the rebuilt form, so the result is
            // false when the drop zone has no containing form view.
            var inserted = formView?.FindEqualChild<IMoveableView>(subject) != null;
            
            if (inserted && selectElement)
            {
                formView.Selection = subject;
            }
            
            return inserted;
        }

        private static IFormView FindFormView(IView view)
        {
            return view.GetContainingViews<IFormView>().FirstOrDefault();
        }
    }
}
