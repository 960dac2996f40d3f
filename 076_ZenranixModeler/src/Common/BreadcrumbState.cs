/*
 * Groups a find-results provider, a result set and per-type filter flags as one mutable set of
 * values.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Common
{
    internal class BreadcrumbState
    {
        public IFindResultsProvider ResultsProvider { get; set; }

        public FindResultSet FindResultSet { get; set; }

        public IDictionary<Type, bool> FilterState { get; set; }
    }
}
