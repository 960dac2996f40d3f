/*
 * Ranks a Java action for a module. The score is 1000 if the action is in that module, plus 100 if
 * no type parameter appears in its parameters or declaration, plus 50 minus its parameter count.
 * Example: an action in the same module, not generic, with 3 parameters scores 1000 + 100 + 47 =
 * 1147.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    internal class JavaActionCallActionRecommendationScorer : IJavaActionCallActionRecommendationScorer
    {
        public long CalculateScore(JavaAction javaAction, IModule module)
        {
            var inSameModule = javaAction.GetModule().Identifier == module.Identifier;
            return 1000 * (inSameModule ? 1 : 0) +
                (this.HasTypedParameters(javaAction) ? 0 : 100) +
                (50 - javaAction.Parameters.Count);
        }

        private bool HasTypedParameters(JavaAction javaAction)
        {
            return javaAction.Parameters.Any(this.HasTypeParameter)
                || (javaAction.TypeParameters != null && javaAction.TypeParameters.Any());
        }

        private bool HasTypeParameter(ICodeActionParameter parameter) => parameter.Type.GetTypeParameter() != null;
    }
}
