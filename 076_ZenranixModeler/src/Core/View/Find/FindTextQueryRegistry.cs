/*
 * Collects every IFindTextQuery service and hands them out ordered by ascending Weight.
 */
namespace Zenranix.Modeler.Core.View.Find
{
    using System.Collections.Generic;
    using System.Linq;
    using Utility;
    using Plugins;

    [Service]
    public class FindTextQueryRegistry : PluginBase<FindTextQueryRegistry>
    {
        private readonly IEnumerable<IFindTextQuery> queries;

        public FindTextQueryRegistry(IEnumerable<IFindTextQuery> queries)
        {
            this.queries = queries;
        }

        /// <summary>
        /// The list is sorted again on each read, and ties keep their registration order because
        /// OrderBy is stable.
        /// </summary>
        public IEnumerable<IFindTextQuery> Queries => this.queries.OrderBy(q => q.Weight);
    }
}
