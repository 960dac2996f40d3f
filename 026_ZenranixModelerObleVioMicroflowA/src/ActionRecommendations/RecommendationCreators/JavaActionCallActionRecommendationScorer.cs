/*
 * Ranks Java actions so the creator can sort them, highest score first, from three additive terms.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Utility.Service]
    internal class JavaActionCallActionRecommendationScorer : IJavaActionCallActionRecommendationScorer
    {
        public long CalculateScore(JavaAction javaAction, IModule module)
        {
            var isInModule = javaAction.GetModule().Identifier == module.Identifier;
            
            // For example, an action in the same module with no type parameters and 3 parameters
            // scores 1000 + 100 + 47 = 1147. An action from another module with a type parameter
            // and 2 parameters scores 0 + 0 + 48 = 48.
            return 1000 * (isInModule ? 1 : 0) +
                   (HasTypedParameters(javaAction) ? 0 : 100) +
                   (50 - javaAction.Parameters.Count);
        }

        private bool HasTypedParameters(JavaAction javaAction)
        {
            return javaAction.Parameters.Any(HasTypeParameter)
                   || (javaAction.TypeParameters != null && javaAction.TypeParameters.Any());
        }

        private bool HasTypeParameter(CodeActions.ICodeActionParameter parameter)
        {
            return parameter.Type.GetTypeParameter() != null;
        }
    }
}
