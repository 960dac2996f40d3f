/*
 * Contract that lists the Java actions of a given project as a sequence of JavaAction objects.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaActions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    public interface IJavaActionCallActionProvider
    {
        IEnumerable<JavaAction> GetJavaActions(IProject project);
    }
}
