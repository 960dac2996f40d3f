/*
 * Decides whether a Java action can stand in for a recommended Java-action call, given the
 * variables in scope at the origin object. A match needs both the return type and every parameter
 * to resolve. A non-generic return must intersect the recommended return type. A generic return
 * needs the recommendation to be PE or NPE, a parameter sharing the return's type parameter, and a
 * scope variable of matching persistability. Parameters are then assigned scope variables one by
 * one, and each variable is used at most once.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.JavaActions;
using MxType = Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.MxType;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    internal class JavaActionCallActionRecommendationMatcher : IJavaActionCallActionRecommendationMatcher
    {
        public bool MatchesRecommendation(JavaAction javaAction, JavaActionCallActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // The && short-circuits, so parameter assignment is skipped when the return type
            // already fails to resolve.
            return IsReturnResolved(javaAction, recommendedAction.ReturnType, origin, scopeVariables) &&
                   AreParamsResolved(javaAction, scopeVariables);
        }

        private bool IsReturnResolved(JavaAction javaAction, MxType recommendedReturnType, IMicroflowObject origin, IReadOnlyList<IVariable> scopeVariables)
        {
            if (!HasTypeParameter(javaAction.ReturnType))
            {
                return javaAction.ReturnType.ToDataType().TypesIntersect(recommendedReturnType, origin);
            }

            // A generic return can only be matched against these two kinds. Any other recommended
            // type is rejected here, which also keeps CanResolveMatchingTypedParameter from
            // throwing.
            if (recommendedReturnType != MxType.PE && recommendedReturnType != MxType.NPE)
            {
                return false;
            }

            return HasTypedParamsForReturn(javaAction) &&
                   CanResolveMatchingTypedParameter(recommendedReturnType, scopeVariables, origin);
        }

        /// <summary>
        /// Assumes the java action has a param matching the return type
        /// </summary>
        private bool CanResolveMatchingTypedParameter(MxType recommendedReturnType, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            if (recommendedReturnType != MxType.PE && recommendedReturnType != MxType.NPE)
            {
                throw new System.InvalidOperationException("This method assumes the recommended return type is PE or NPE");
            }
            bool recommendingPersistable = recommendedReturnType == MxType.PE;

            // Only persistability is compared, not the entity. For example, a PE recommendation
            // matches as soon as any scope variable's type reports IsPersistableObject as true.
            return scopeVariables.Any(v => v.DataType.IsPersistableObject(origin) == recommendingPersistable);
        }

        private bool HasTypedParamsForReturn(JavaAction javaAction)
        {
            var returnTypeParam = javaAction.ReturnType.GetTypeParameter();
            return javaAction.Parameters.Any(param => HasMatchingTypeParameter(param, returnTypeParam));
        }

        private bool HasMatchingTypeParameter(ICodeActionParameter parameter, TypeParameter returnTypeParam)
        {
            // reference equality
            return parameter.Type.GetTypeParameter() == returnTypeParam;
        }

        private bool AreParamsResolved(JavaAction javaAction, IReadOnlyList<IVariable> scopeVariables)
        {
            // Works on a copy so that claimed variables can be removed without altering the
            // caller's list.
            var availableVariables = new List<IVariable>(scopeVariables);
            bool allResolved = true;
            javaAction.Parameters.ForEach(p =>
            {
                var paramResolution = IsParameterResolved(p, availableVariables);
                if (!paramResolution.Resolved) 
                {
                    allResolved = false;
                    // This return leaves only the current lambda call. ForEach still visits the
                    // remaining parameters, but allResolved stays false.
                    return;
                }
                // Assignment is first-fit in scope order. With two string parameters and one
                // string variable, the first parameter claims that variable and the second fails.
                if (paramResolution.VariableFound.HasValue)
                {
                    // make sure that the found variable will not be used for any other java action parameter (one variable => one parameter)
                    availableVariables.Remove(paramResolution.VariableFound.Value);
                }
            });

            return allResolved;
        }

        private (bool Resolved, Option<IVariable> VariableFound) IsParameterResolved(ICodeActionParameter parameter, IReadOnlyList<IVariable> scopeVariables)
        {
            if (HasTypeParameter(parameter))
            {
                // will always resolve for now, as long as there is a variable with an object type present, since that will match any typed input param of a java action
                // but in the future, this might need to be written in a more nuanced way
                var someObjectVariable = scopeVariables.FirstOrDefault(v => v.DataType.IsObject);
                if (someObjectVariable == null)
                {
                    return (false, Option.None);
                }

                return (true, Option.Some(someObjectVariable));
            }

            // A non-generic parameter takes the first variable whose data type CanBeUsedAs the
            // parameter's type, which is passed both as is and converted to a data type through
            // its MxType.
            var matchedVariable = scopeVariables.FirstOrDefault(v => v.DataType.CanBeUsedAs(parameter.Type, parameter.Type.GetMxType().ToDataType()));
            if (matchedVariable == null)
            {
                return (false, Option.None);
            }

            return (true, Option.Some(matchedVariable));
        }

        /// <summary>
        /// A null type parameter marks the parameter as non-generic. The overload below makes the
        /// same check for a return type.
        /// </summary>
        private static bool HasTypeParameter(ICodeActionParameter parameter)
        {
            return parameter.Type.GetTypeParameter() != null;
        }

        private static bool HasTypeParameter(CodeActions.MxType returnType)
        {
            return returnType.GetTypeParameter() != null;
        }
    }
}
