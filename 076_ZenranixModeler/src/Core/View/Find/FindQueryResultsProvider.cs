namespace Zenranix.Modeler.Core.View.Find
{
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Internationalization;

    using JetBrains.Annotations;

    /// <summary>
    /// Provides the results for a find query.
    /// </summary>
    public class FindQueryResultsProvider : IFindResultsProvider
    {
        [NotNull]
        private readonly IFindQuery query;

        /// <summary>
        /// Initializes a new instance of the <see cref="FindQueryResultsProvider" /> class.
        /// </summary>
        /// <param name="query">The query to obtain the results for.</param>
        public FindQueryResultsProvider([NotNull] IFindQuery query)
        {
            // Callers must pass a non-null query; it is not checked here, so a null fails only
            // when the results are requested.
            this.query = query;
        }

        /// <summary>
        /// The short form is the same text as the full search text.
        /// </summary>
        public LocalizableString ShortSearchText => this.SearchText;

        public LocalizableString SearchText => this.query.SearchText;

        /// <summary>
        /// Gets the actual find results. This method is potentially 'long running'. It
        /// is strongly advised to return all results (fully enumerate the enumerable) within the
        /// method (or at least the first page of results).
        /// </summary>
        /// <returns>
        /// The results that are visible to the user.
        /// </returns>
        public FindResultSet GetFindResults()
        {
            // The query runs inside the resolve cache scope with no project given, and its result
            // set is returned as is.
            return ResolveCache.Instance.WithCache(
                project: null,
                f: this.query.PerformQuery);
        }
    }
}
