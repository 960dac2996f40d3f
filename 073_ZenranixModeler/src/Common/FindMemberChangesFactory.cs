/*
 * Registers the member-changes search as a service with its title and description, and creates a
 * new FindMemberChanges bound to the given project for each query.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Common
{
    [Utility.Service]
    public class FindMemberChangesFactory : DefaultFindQueryFactory<FindMemberChanges>
    {
        public override string Name => "changes to an attribute or association";
        public override string Info => "Searches for all changes in microflows and nanoflows to the given attribute or association.";

        public override FindMemberChanges CreateQuery(IProject project)
        {
            return new FindMemberChanges(project);
        }
    }
}
