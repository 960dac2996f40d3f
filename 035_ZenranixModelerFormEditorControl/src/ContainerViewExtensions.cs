using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.FormEditorControls
{
    /// <summary>
    /// Walks of a container's views; the IView forms in ViewExtensions hand on to these.
    /// </summary>
    public static class ContainerViewExtensions
    {
        /// <summary>
        /// Every visible view below the container, at any depth (depth first, parents before their
        /// children).
        /// </summary>
        public static IEnumerable<IView> GetVisibleChildren(this IContainerView containerView)
        {
            return GetDescendants(containerView, true);
        }

        /// <summary>
        /// Every view below the container, visible or not, at any depth (depth first, parents
        /// before their children).
        /// </summary>
        public static IEnumerable<IView> GetAllChildren(this IContainerView containerView)
        {
            return GetDescendants(containerView, false);
        }

        /// <summary>
        /// The first view below the container that is a <typeparamref name="T"/> and equal to the
        /// given one. A view rebuilt from the same model element is equal to the earlier instance,
        /// so this finds an element again after a rebuild.
        /// </summary>
        public static T FindEqualChild<T>(this IContainerView containerView, T view) where T : class, IView
        {
            return containerView.GetAllChildren().OfType<T>().FirstOrDefault(child => Equals(child, view));
        }

        private static IEnumerable<IView> GetDescendants(IContainerView containerView, bool onlyVisible)
        {
            foreach (var child in containerView.GetChildren(onlyVisible))
            {
                yield return child;
                if (child is IContainerView childContainer)
                {
                    foreach (var descendant in GetDescendants(childContainer, onlyVisible))
                    {
                        yield return descendant;
                    }
                }
            }
        }
    }
}
