/*
 * Shared checking and editing logic for any call to a flow, used by microflow calls and rule calls
 * alike through IFlowCall. Check runs a fixed sequence and stops early in two cases: when no
 * target flow is set, and when the parameter mappings no longer match the target's parameters.
 * CheckParameters decides that second case. The remaining helpers rename variables in, or collect
 * variables from, the mapping arguments, and report the target's return type.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    public static class FlowCallUtil
    {
        public static void Check<TFlowType>(this IFlowCall<TFlowType> flowCall, MicroflowBase caller, IDocumentObject origin, IProblems problems) where TFlowType : IMicroflowBase
        {
            if (flowCall.TargetFlow == null)
            {
                // A missing target makes every later check meaningless, so only this error is
                // reported.
                problems.AddError(ProblemDescriptions.CE0113__FLOW_PROPERTY_REQUIRED(Description.Type(typeof(TFlowType), true))).At(origin);
                return;
            }
            if (caller is IServerSideMicroflow microflow && flowCall.TargetFlow is IServerSideMicroflow serverSideMicroflow)
            {
                // Permission rules apply only when both the caller and the target are server-side
                // microflows.
                microflow.CheckCallIsAllowed(serverSideMicroflow, origin, problems);
            }
            if (!flowCall.CheckParameters())
            {
                problems.AddError(ProblemDescriptions.CE0115__PARAMETER_MAPPING_NEEDS_TO_BE_REFRESHED).At(origin);
                // Stale mappings are reported once, and their individual arguments are not
                // checked.
                return;
            }
            if ((caller is Nanoflow)
                && flowCall.TargetFlow is Microflow calledMicroflow)
            {
                // This applies only when a nanoflow calls a microflow that returns a binary value.
                if (flowCall.TargetFlow.ReturnType == DataType.Binary)
                {
                    problems.AddError(ProblemDescriptions.CE0698__BINARY_VALUES_ARE_NOT_SUPPORTED_IN_NANOFLOWS(calledMicroflow.Identifier.FullName, caller.Identifier.FullName))
                        .At(origin);
                }
            }
            foreach (var mapping in flowCall.ParameterMappings)
            {
                mapping.CheckParameterMapping(origin, problems);
            }
        }
        public static bool CheckParameters<TFlowType>(this IFlowCall<TFlowType> flowCall) where TFlowType : IMicroflowBase
        {
            var target = flowCall.TargetFlow;
            if (target == null)
            {
                // Returns true for a missing target so that this method reports only mapping
                // mismatches. Check reports the missing target on its own.
                return true;
            }
            var targetParameters = target.GetParameters().ToList();
            // Both the count and name coverage are required. With target parameters A and B, the
            // mappings A and A pass the count test but fail on B.
            if (targetParameters.Count != flowCall.ParameterMappings.Count())
            {
                return false;
            }
            foreach (var parameter in targetParameters)
            {
                if (flowCall.ParameterMappings.All(p => p.ParameterId.Name != parameter.Name))
                {
                    return false;
                }
            }
            return true;
        }
        
        public static void RenameVariable<TFlowType>(IFlowCall<TFlowType> flowCall, string oldName, string newName) where TFlowType : IMicroflowBase
        {
            foreach (IParameterMapping parameterMapping in flowCall.ParameterMappings)
            {
                if (parameterMapping.Argument != null)
                {
                    // Only arguments that are set are rewritten. A null argument is left as it is.
                    parameterMapping.Argument = parameterMapping.Argument.RenameVariable(oldName, newName);
                }
            }
        }

        public static System.Collections.Generic.IList<string> GetUsedVariables(System.Collections.Generic.IEnumerable<IParameterMapping> argumentContainers)
        {
            var returnList = new System.Collections.Generic.List<string>();

            foreach (IParameterMapping parameterMapping in argumentContainers)
            {
                if (parameterMapping.Argument != null)
                {
                    // Variables are concatenated in mapping order without removing duplicates.
                    returnList.AddRange(parameterMapping.Argument.GetReferredVariables());
                }
            }
            return returnList;
        }

        public static DataType GetTargetFlowReturnType<TFlowType>(this IFlowCall<TFlowType> flowCall) where TFlowType:IMicroflowBase 
        {
            if (flowCall.TargetFlow == null)
            {
                // An unresolved target gives DataType.Unknown rather than null.
                return DataType.Unknown;
            }

            return flowCall.TargetFlow.ReturnType;
        }
    }
}
