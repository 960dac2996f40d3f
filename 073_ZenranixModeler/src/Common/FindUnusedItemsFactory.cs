/*
 * Registers the unused-items search as a service and creates a new FindUnusedItems for the given
 * project on each query.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Common
{
    [Utility.Service]
    public class FindUnusedItemsFactory : DefaultFindQueryFactory<FindUnusedItems>
    {
        public override string Name => "unused items";
        public override string Info => "Searches for items that are not used anywhere within the model. Note that items can still be used from Java actions.";

        public override FindUnusedItems CreateQuery(IProject project)
        {
            return new FindUnusedItems(project);
        }
    }
}
