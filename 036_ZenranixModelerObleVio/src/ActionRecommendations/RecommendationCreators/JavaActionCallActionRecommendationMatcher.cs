/*
 * Decides whether a Java action can serve a recommended Java action call, given the variables in
 * scope. A plain return type is compared with the recommended type directly. A return type bound
 * to a type parameter requires three things: the recommended type is PE or NPE, some parameter
 * shares that type parameter, and a scope variable of the matching kind exists. The parameter
 * check then gives each parameter its own scope variable, using up variables as it goes.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    internal class JavaActionCallActionRecommendationMatcher : IJavaActionCallActionRecommendationMatcher
    {
        public bool MatchesRecommendation(JavaAction javaAction, JavaActionCallActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // This short-circuits, so the parameter pass runs only when the return check succeeds.
            return this.IsReturnResolved(javaAction, recommendedAction.ReturnType, origin, scopeVariables)
                && this.AreParamsResolved(javaAction, scopeVariables);
        }

        private bool IsReturnResolved(JavaAction javaAction, MxType recommendedReturnType, IMicroflowObject origin, IReadOnlyList<IVariable> scopeVariables)
        {
            if (!HasTypeParameter(javaAction.ReturnType))
            {
                return javaAction.ReturnType.ToDataType().TypesIntersect(recommendedReturnType, origin);
            }

            // A generic return type can be matched only against PE or NPE. Any other recommended
            // type fails here, and this also keeps the precondition of
            // CanResolveMatchingTypedParameter met.
            if (recommendedReturnType != MxType.PE && recommendedReturnType != MxType.NPE)
            {
                return false;
            }

            return this.HasTypedParamsForReturn(javaAction)
                && this.CanResolveMatchingTypedParameter(recommendedReturnType, scopeVariables, origin);
        }

        private bool CanResolveMatchingTypedParameter(MxType recommendedReturnType, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            if (recommendedReturnType != MxType.PE && recommendedReturnType != MxType.NPE)
            {
                throw new System.InvalidOperationException("This method assumes the recommended return type is PE or NPE");
            }

            // Example: for PE this is true, so any scope variable whose data type is a persistable
            // object passes. For NPE, a variable that is not a persistable object is needed.
            var recommendingPersistable = recommendedReturnType == MxType.PE;

            return scopeVariables.Any(v => v.DataType.IsPersistableObject(origin) == recommendingPersistable);
        }

        private bool HasTypedParamsForReturn(JavaAction javaAction)
        {
            var returnTypeParam = javaAction.ReturnType.GetTypeParameter();
            // This only checks that some parameter uses the same type parameter as the return. It
            // does not check whether a scope variable can fill that parameter.
            return javaAction.Parameters.Any(param => this.HasMatchingTypeParameter(param, returnTypeParam));
        }

        private bool HasMatchingTypeParameter(CodeActions.ICodeActionParameter parameter, CodeActions.TypeParameter returnTypeParam)
        {
            return parameter.Type.GetTypeParameter() == returnTypeParam;
        }

        private bool AreParamsResolved(JavaAction javaAction, IReadOnlyList<IVariable> scopeVariables)
        {
            // The list is copied so that a variable given to one parameter is removed and cannot
            // fill a later one, and the caller's list stays unchanged.
            var availableVariables = new List<IVariable>(scopeVariables);
            var allResolved = true;
            javaAction.Parameters
                .ForEach(p =>
                {
                    var (isResolved, usedVar) = this.IsParameterResolved(p, availableVariables);

                    if (!isResolved)
                    {
                        allResolved = false;
                        // This returns from the lambda only, so the remaining parameters are still
                        // visited while allResolved stays false.
                        return;
                    }

                    // Example: scope [a, b] and two parameters that a both fits. The first
                    // parameter takes a, and the second succeeds only if b fits it.
                    if (usedVar.HasValue)
                    {
                        availableVariables.Remove(usedVar.Value);
                    }
                });

            return allResolved;
        }

        private (bool isResolved, Option<IVariable> usedVar) IsParameterResolved(CodeActions.ICodeActionParameter parameter, IReadOnlyList<IVariable> scopeVariables)
        {
            if (HasTypeParameter(parameter))
            {
                // Any object-typed variable satisfies a type-parameter parameter. The first one in
                // the remaining list is taken, whatever its entity.
                var typedParameter = scopeVariables.FirstOrDefault(v => v.DataType.IsObject);

                if (typedParameter == null)
                {
                    return (isResolved: false, Option.None);
                }

                return (isResolved: true, Option.Some(typedParameter));
            }

            // A parameter without a type parameter takes the first remaining variable that
            // CanBeUsedAs accepts for the parameter's type.
            var matchingVar = scopeVariables.FirstOrDefault(
                v => v.DataType.CanBeUsedAs(parameter.Type, parameter.Type.GetMxType().ToDataType()));

            if (matchingVar == null)
            {
                return (isResolved: false, Option.None);
            }

            return (isResolved: true, Option.Some(matchingVar));
        }

        private static bool HasTypeParameter(CodeActions.ICodeActionParameter parameter) => parameter.Type.GetTypeParameter() != null;

        private static bool HasTypeParameter(CodeActions.MxType returnType) => returnType.GetTypeParameter() != null;
    }
}
