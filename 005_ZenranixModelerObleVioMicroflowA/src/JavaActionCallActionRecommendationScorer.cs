using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    /// <summary>
    /// Scores generated java action suggestions. Higher score is better.
    /// Current preference of suggestions: in current module &gt; untyped &gt; fewer parameters
    /// </summary>
    [Service]
    internal class JavaActionCallActionRecommendationScorer : IJavaActionCallActionRecommendationScorer
    {
        /// <summary>
        /// Module match adds 1000, no type parameters adds 100, and each parameter takes 1 off 50.
        /// For example, an untyped action with 2 parameters in the current module scores 1000 + 100
        /// + 48 = 1148. Actions with more than 50 parameters get a negative parameter term.
        /// </summary>
        public long CalculateScore(JavaAction javaAction, IModule module)
        {
            var isInCurrentModule = (Identifier) javaAction.GetModule().Identifier == (Identifier) module.Identifier;
            return 1000 * (isInCurrentModule ? 1 : 0) + 
                (HasTypedParameters(javaAction) ? 0 : 100) + // prefer untyped, because that means we could pass e.g. any object in as an input object param
                (50 - javaAction.Parameters.Count); // prefer fewer parameters, to avoid complicated domain logic whenever possible
        }

        private bool HasTypedParameters(JavaAction javaAction)
        {
            // Counts as typed if any parameter uses a type parameter or the action declares type
            // parameters; a null TypeParameters list counts as none.
            return javaAction.Parameters.Any(HasTypeParameter) || (javaAction.TypeParameters != null && javaAction.TypeParameters.Any());
        }

        private bool HasTypeParameter(ICodeActionParameter parameter)
        {
            return parameter.Type.GetTypeParameter() != null;
        }
    }
}
