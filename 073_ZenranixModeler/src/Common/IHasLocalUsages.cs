using Zenranix.Modeler.Utility;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Interface for objects that track their local usages
    /// </summary>
    public interface IHasLocalUsages : IDocumentObject
	{
		/// <summary>
		/// Gather all the local usages in this element and sub-nodes recursively. This is done at least once when the current <see cref="IProject"/> is
		/// loaded, or when the root element that includes this element is modified.
		/// </summary>
		void CollectLocalUsages(LocalUsages localUsages);
	}
}
