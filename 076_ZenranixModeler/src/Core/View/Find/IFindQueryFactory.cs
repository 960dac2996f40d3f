using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Find
{
    /// <summary>
    /// A factory for a <see cref="IFindQuery" />. All implementors for this interface will be automatically
    /// registered and will be shown in the Find Advanced dialog. The order is asciibetically sorted by
    /// <see cref="IFindQueryFactory.QueryType" />. The factory will be register as a singleton (and all its dependant services too)
    /// </summary>
    [RegisterAll]
    public interface IFindQueryFactory
    {
        /// <summary>
        /// The type of the query that is created by this factory
        /// </summary>
        Type QueryType { get; }

        /// <summary>
        /// The name of the query type displayed in a combobox where the user can pick the type of query to execute
        /// </summary>
        string Name { get; }

        /// <summary>
        /// information presented to the user about the query type, e.g. performed queries
        /// </summary>
        string Info { get; }

        /// <summary>
        /// Creates the specific query for this factory based on the given project
        /// </summary>
        IFindQuery CreateQuery(IProject project);
    }
}
