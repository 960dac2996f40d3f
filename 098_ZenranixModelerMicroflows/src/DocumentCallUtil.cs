/*
 * Validates calls from one flow document to another callable document, and maps error-handling
 * types to whether an error flow is required. Check runs its steps in a fixed order: a missing
 * callee, the server-side call permission, the parameter match, a binary return into a nanoflow,
 * and then each mapping's own check. It stops early only after the missing-callee error and the
 * mismatch error. CheckParameters matches the callee's parameters to the call's mappings by
 * identifier. RenameVariable and GetUsedVariables walk the argument expressions of the mappings.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    public static class DocumentCallUtil
    {
        /// <summary>
        /// A null callee returns at once because every later step reads the callee. A parameter
        /// mismatch also returns, so the per-mapping checks never run against stale mappings. The
        /// mismatch error is attached both to the origin and to the callee.
        /// </summary>
        public static void Check<TDocument>(this IDocumentCall<TDocument> documentCall, MicroflowBase caller, IDocumentObject origin, IProblems problems) where TDocument: ICallableDocument
        {
            if (documentCall.Callee == null)
            {
                problems.AddError(ProblemDescriptions.CE0113__CALLABLE_DOCUMENT_PROPERTY_REQUIRED(typeof(TDocument).Type())).At(origin);
                return;
            }

            // The permission check runs only when both caller and callee are server-side
            // microflows. It does not return, so the remaining checks still run after it.
            if (caller is ServerSideMicroflow serverSideCaller && documentCall.Callee is ServerSideMicroflow serverSideCallee)
            {
                serverSideCaller.CheckCallIsAllowed(serverSideCallee, origin, problems);
            }

            // Passing true means a call that omits only optional parameters still counts as
            // matching.
            if (!CheckParameters(documentCall, allowUnmappedOptionalParams: true))
            {
                var calleeName = documentCall.Callee.TypeAndName(includeColon: true, dotBeforeName: true);
                problems.AddError(ProblemDescriptions.CE0115__ARGUMENTS_PASSED_TO_DOCUMENT_DO_NOT_MATCH_EXPECTED_PARAMETERS_AND_NEED_TO_BE_REFRESHED(calleeName)).At(origin).
                    At(documentCall.Callee);
                return;
            }

            // Only a nanoflow calling a microflow with a binary return type gets this error.
            // Checking then continues with the mappings.
            if (caller is Nanoflow nanoflowCaller && documentCall.Callee is Microflow calleeMicroflow)
            {
                if (documentCall.Callee.ReturnType == DataType.Binary)
                {
                    problems.AddError(
                        ProblemDescriptions.CE0698__BINARY_VALUES_ARE_NOT_SUPPORTED_IN_NANOFLOWS(calleeMicroflow.Identifier.FullName, nanoflowCaller.Identifier.FullName)
                    ).At(origin).At(documentCall.Callee);
                }
            }

            foreach (var parameterMapping in documentCall.ParameterMappings)
                parameterMapping.CheckParameterMapping(documentCall.Callee, origin, problems);
        }

        /// <summary>
        /// A null callee counts as matching. In strict mode the counts must be equal and every
        /// parameter needs a mapping. For example, with 3 parameters and 2 mappings, strict mode
        /// fails at the count. With unmapped optional parameters allowed, it passes only if the
        /// unmapped parameter is not required.
        /// </summary>
        public static bool CheckParameters(this IDocumentCall documentCall, bool allowUnmappedOptionalParams = false)
        {
            var callee = documentCall.Callee;
            if (callee == null)
                return true;

            // Check if the number of mappings matches the number of parameters.
            var parameters = callee.GetParameters().ToList();
            if (parameters.Count != documentCall.ParameterMappings.Count() && !allowUnmappedOptionalParams)
                return false;

            // Then check if all required parameters are mapped.
            foreach (var parameter in parameters)
            {
                // The static Equals compares a mapping's ParameterId with the parameter's
                // Identifier, including when either is null.
                if (documentCall.ParameterMappings.FirstOrDefault(pm => Equals(pm.ParameterId, parameter.Identifier)) == null)
                {
                    if (!allowUnmappedOptionalParams || parameter.IsRequired)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each non-null argument is replaced by the expression that RenameVariable returns.
        /// Mappings without an argument are left unchanged.
        /// </summary>
        public static void RenameVariable<TDocument>(IDocumentCall<TDocument> documentCall, string oldName, string newName) where TDocument : ICallableDocument
        {
            foreach (var i in documentCall.ParameterMappings)
            {
                if (i.Argument != null)
                    i.Argument = i.Argument.RenameVariable(oldName, newName);
            }
        }

        /// <summary>
        /// Referred variables from all non-null arguments are concatenated in order. Duplicates are
        /// kept.
        /// </summary>
        public static IList<string> GetUsedVariables(IEnumerable<IParameterMapping> argumentContainers)
        {
            var result = new List<string>();
            foreach (var c in argumentContainers)
            {
                if (c.Argument != null)
                {
                    result.AddRange(c.Argument.GetReferredVariables());
                }
            }
            return result;
        }

        public static DataType GetCalleeReturnType<TDocument>(this IDocumentCall<TDocument> documentCall) where TDocument : ICallableDocument
        {
            var callee = documentCall.Callee;
            // A missing callee yields DataType.Unknown rather than null.
            if (callee == null)
                return DataType.Unknown;

            return callee.ReturnType;
        }
    }

    public static class ErrorHandlingTypeExtensions
    {
        /// <summary>
        /// Only Custom and CustomWithoutRollBack need an error flow. Any enum value not listed
        /// throws ApplicationException.
        /// </summary>
        public static bool NeedsErrorFlow(this ErrorHandlingType errorHandlingType)
        {
            switch (errorHandlingType)
            {
                case ErrorHandlingType.Custom:
                case ErrorHandlingType.CustomWithoutRollBack:
                    return true;

                case ErrorHandlingType.Abort:
                case ErrorHandlingType.Continue:
                case ErrorHandlingType.Rollback:
                    return false;

                default:
                    throw new System.ApplicationException($"Unexpected ErrorHandlingType {errorHandlingType}");
            }
        }
    }
}
