/*
 * Returns the project's Java action documents ordered by name; the sort is deferred until the
 * result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Console = Zenranix.Modeler.Utility.Console;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    class JavaActionCallActionProvider : IJavaActionCallActionProvider
    {
        public IEnumerable<JavaAction> GetJavaActions(IProject project)
        {
            return project
                .GetDocuments<JavaAction>()
                .OrderBy(ja => ja.Name);
        }
    }
}
