/*
 * Registers the unused-items query as a service and creates a FindUnusedItems for a given project.
 * It passes along the usages provider it received by injection.
 */
namespace Zenranix.Modeler.Core.View.Find.Queries
{
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Utility;

    [Service]
    internal class FindUnusedItemsFactory : DefaultFindQueryFactory<FindUnusedItems>
    {
        private readonly IUsagesProvider usagesProvider;

        public FindUnusedItemsFactory(IUsagesProvider usagesProvider)
        {
            this.usagesProvider = usagesProvider;
        }

        public override string? Name => "unused items";
        public override string? Info =>
            "Searches for items that are not used anywhere within the model. Note that items can still be used from Java actions.";

        /// <summary>
        /// A new query is built on each call; the factory holds no per-project state.
        /// </summary>
        public override FindUnusedItems CreateQuery(IProject project)
        {
            return new FindUnusedItems(project, this.usagesProvider);
        }
    }
}
