/*
 * Registers the specializations search as a service and creates a new FindSpecializations for the
 * given project on each query.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Common
{
    [Utility.Service]
    public class FindSpecializationsFactory : DefaultFindQueryFactory<FindSpecializations>
    {
        public override string Name => "specializations";
        public override string Info => "Searches for all specializations of the selected entity.";

        public override FindSpecializations CreateQuery(IProject project)
        {
            return new FindSpecializations(project);
        }
    }
}
