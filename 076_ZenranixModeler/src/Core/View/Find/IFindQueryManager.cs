using System;
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Find
{
    /// <summary>
    /// GetFactory is marked NotNull both ways; pass a queryType that some registered factory
    /// reports.
    /// </summary>
    public interface IFindQueryManager
    {
        /// <summary>
        /// Gets a list of all found <see cref="IFindQueryFactory" />
        /// </summary>
        IList<IFindQueryFactory> Factories { get; }

        /// <summary>
        /// Gets the factory based on the given query type
        /// </summary>
        [NotNull]
        IFindQueryFactory GetFactory([NotNull] Type queryType);
    }
}
