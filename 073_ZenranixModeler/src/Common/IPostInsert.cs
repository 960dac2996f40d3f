#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Interface for elements that have to add children after constructing them. The elements that need this are quite rare
    /// and because they aren't a direct child of a root element, they aren't in the <see cref="Document.IndexedElements"/> collection.
    /// Examples are page week date columns and page data grid date columns.
    /// </summary>
    /// <remarks>
    /// A solution for removing this that bugged me little bit too much to just letting it go, but since it needs extra tooling to
    /// do the job I decided to keep it this way for now: We could store the context in all generic elements and use that for locating
    /// the parent relation between the elements. This could also be used to generally handle 'unlocated' elements in all those do-not-touch areas.
    /// Another solution would be to require day columns to have a 'data source', which is also used for the data grid which would look a
    /// whole lot better.
    /// </remarks>
    public interface IPostInsert : IDocumentObject
    {
        /// <summary>
        /// Called after the element has been inserted, so it can add the children it could not
        /// create during construction. Such elements lie outside Document.IndexedElements.
        /// </summary>
        void OnPostInsert();
    }
}
