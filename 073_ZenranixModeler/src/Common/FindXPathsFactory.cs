/*
 * Registers the XPath search as a service and creates a new FindXPaths for the given project on
 * each query.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Common
{
    [Utility.Service]
    public class FindXPathsFactory : DefaultFindQueryFactory<FindXPaths>
    {
        public override string Name => "XPaths";

        public override string Info => "Searches for all XPath constraints in access rules, data grids, retrieve actions and so on.";

        public override FindXPaths CreateQuery(IProject project)
        {
            return new FindXPaths(project);
        }
    }
}
