/*
 * Describes a search for flow actions that operate on an entity's objects, and builds a
 * FindFlowActions query for a given project when asked.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
    [Service]
    public class FindFlowActionsFactory : DefaultFindQueryFactory<FindFlowActions>
    {
        public override string Name
        {
            get
            {
                return "actions in microflows, nanoflows and rules";
            }
        }

        public override string Info
        {
            get
            {
                return "Searches for actions in microflows, nanoflows and rules that perform operations on objects of a given entity.";
            }
        }

        /// <summary>
        /// Each call returns a new query bound to the passed project; this factory keeps no query
        /// or project between calls.
        /// </summary>
        public override FindFlowActions CreateQuery(IProject project)
        {
            return new FindFlowActions(project);
        }
    }
}
