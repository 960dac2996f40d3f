/*
 * Supplies the project's Java action documents sorted by name; the sort is deferred until the
 * caller enumerates.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    internal class JavaActionCallActionProvider : IJavaActionCallActionProvider
    {
        public IEnumerable<JavaAction> GetJavaActions(IProject project)
        {
            // OrderBy is stable, so actions with equal names keep their project order.
            return project.GetDocuments<JavaAction>().OrderBy(ja => ja.Name);
        }
    }
}
