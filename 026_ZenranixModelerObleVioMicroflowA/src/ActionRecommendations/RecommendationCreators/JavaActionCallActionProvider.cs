/*
 * Lists every Java action document in the project, sorted by name. The sort is deferred until the
 * result is enumerated, and equal names keep the order GetDocuments returns them in.
 */
using System.Collections.Generic;
using System.Linq;
using JavaAction = Zenranix.Modeler.JavaActions.JavaAction;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Zenranix.Modeler.Utility.Service]
    class JavaActionCallActionProvider : IJavaActionCallActionProvider
    {

        public IEnumerable<JavaAction> GetJavaActions(Core.IProject project)
        {
            return project.GetDocuments<JavaAction>().OrderBy(ja => ja.Name);
        }

    }
}
