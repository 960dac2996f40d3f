/*
 * Decides whether a Java action can satisfy a recommended call, using only the variables in scope.
 * The return side must match first, and then every parameter must claim its own variable. A
 * non-generic return must intersect the recommended type. A generic return is accepted only for a
 * persistable or non-persistable object, and only when a parameter uses the same type parameter
 * and some scope variable has the same persistability. Parameters are matched greedily in
 * declaration order, and each matched variable is removed so that it cannot serve twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;
using MxType = Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.MxType;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Utility.Service]
    internal class JavaActionCallActionRecommendationMatcher : IJavaActionCallActionRecommendationMatcher
    {
        public bool MatchesRecommendation(JavaAction javaAction, JavaActionCallActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // Short-circuits, so parameter matching runs only when the return side already fits.
            return IsReturnResolved(javaAction, recommendedAction.ReturnType, origin, scopeVariables)
                   && AreParamsResolved(javaAction, scopeVariables);
        }

        private bool IsReturnResolved(JavaAction javaAction, MxType recommendedReturnType, IMicroflowObject origin, IReadOnlyList<IVariable> scopeVariables)
        {
            if (!HasTypeParameter(javaAction.ReturnType))
            {
                return javaAction.ReturnType.ToDataType().TypesIntersect(recommendedReturnType, origin);
            }

            // For now, this generative flow only supports persistable and non persistable object generics
            if (recommendedReturnType != MxType.PE && recommendedReturnType != MxType.NPE)
            {
                return false; 
            }
            
            // The guard above is what keeps CanResolveMatchingTypedParameter from throwing, since
            // this is its only caller.
            return HasTypedParamsForReturn(javaAction) && CanResolveMatchingTypedParameter(recommendedReturnType, scopeVariables, origin);
        }
        
        private bool CanResolveMatchingTypedParameter(MxType recommendedReturnType, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            if (recommendedReturnType != MxType.PE && recommendedReturnType != MxType.NPE )
            {
                throw new InvalidOperationException("This method assumes the recommended return type is PE or NPE");                
            }

            var recommendingPersistable = recommendedReturnType == MxType.PE;
            
            // Returns true as soon as one variable's persistability agrees; with no scope
            // variables it returns false.
            return scopeVariables.Any(v => v.DataType.IsPersistableObject(origin) == recommendingPersistable);
        }

        private bool HasTypedParamsForReturn(JavaAction javaAction)
        {
            // A return whose type parameter is shared by no parameter cannot be bound from any
            // input, so the action is rejected.
            var returnTypeParam = javaAction.ReturnType.GetTypeParameter();
            return javaAction.Parameters.Any(param => HasMatchingTypeParameter(param, returnTypeParam));
        }

        private bool HasMatchingTypeParameter(ICodeActionParameter parameter, TypeParameter returnTypeParam)
        {
            return parameter.Type.GetTypeParameter() == returnTypeParam ;
        }

        private bool AreParamsResolved(JavaAction javaAction, IReadOnlyList<IVariable> scopeVariables)
        {
            // Works on a copy so that removing matched variables never touches the caller's list.
            var availableVariables = new List<IVariable>(scopeVariables);
            var allResolved = true;
            
            // The return inside the lambda only ends the current parameter, so later parameters
            // are still examined, but the result stays false. For example, with parameters
            // (String, String) and one String variable, the first parameter takes it and the
            // second finds nothing, so the action is rejected.
            javaAction.Parameters.ForEach(p =>
            {
                var (match, variable) = IsParameterResolved(p, availableVariables);

                if (!match)
                {
                    allResolved = false;
                    return;
                }

                if (variable.HasValue)
                {
                    availableVariables.Remove(variable.Value);
                }
            });

            return allResolved;
        }

        private (bool, Option<IVariable>) IsParameterResolved(ICodeActionParameter parameter, IReadOnlyList<IVariable> scopeVariables)
        {
            if (HasTypeParameter(parameter))
            {
                // A generic parameter accepts the first object-typed variable, whatever its
                // entity.
                var variable = scopeVariables.FirstOrDefault(v => v.DataType.IsObject);
                return variable == null ? (false, Option.None) : (true, Option.Some(variable));
            }

            // A non-generic parameter takes the first variable whose type can be used as the
            // parameter's declared type. A true result is always paired with the chosen variable.
            var exactMatch = scopeVariables.FirstOrDefault(
                v => v.DataType.CanBeUsedAs(parameter.Type, parameter.Type.GetMxType().ToDataType()));

            return exactMatch == null ? (false, Option.None) : (true, Option.Some(exactMatch));
        }
        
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
