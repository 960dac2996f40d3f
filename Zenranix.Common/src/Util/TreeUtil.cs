namespace Zenranix.Common.Util
{
    public static class TreeUtil
    {
        /// <summary>
        /// The root and everything below it, depth first: each element comes before its children, and
        /// children in the order getChildren gives them. getChildren returns an empty sequence for a leaf.
        /// </summary>
        public static IEnumerable<T> FlattenRecursively<T>(this T root, Func<T, IEnumerable<T>> getChildren)
        {
            var pending = new Stack<T>();
            pending.Push(root);
            while (pending.Count > 0)
            {
                var element = pending.Pop();
                yield return element;

                // Pushed last to first so that the first child is taken next.
                foreach (var child in getChildren(element).Reverse())
                {
                    pending.Push(child);
                }
            }
        }
    }
}
