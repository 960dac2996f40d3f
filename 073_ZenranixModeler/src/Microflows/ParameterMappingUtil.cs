/*
 * Shared postprocessing and checking for any parameter mapping, used through IParameterMapping
 * extension methods.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
    public static class ParameterMappingUtil
    {
        public static void PostprocessParameterMapping(this IParameterMapping parameterMapping,
            IEnumerable<Variable> scopeVariables)
        {
            // Mappings without an argument are skipped entirely.
            if (parameterMapping.Argument != null)
            {
                // The containing document is cast to MicroflowBase, so this throws for a mapping
                // that sits in any other kind of document.
                var context = ((MicroflowBase) parameterMapping.GetDocument()).CreateExpressionContext(scopeVariables);
                var parameter = IdentifierUtil.Resolve<CallableDocument.ICallableDocumentParameter>(parameterMapping.ParameterId, parameterMapping);
                // If the parameter cannot be resolved, no expected type is added, but the argument
                // is still postprocessed.
                if (parameter != null)
                {
                    context.ExpectedTypes.Add(parameter.Type);
                }

                parameterMapping.Argument.PostProcess(context);
            }
        }

        public static void CheckParameterMapping(this IParameterMapping parameterMapping,
            IDocumentObject origin, IProblems problems)
        {
            // For a parameter named Amount, the location reads "Parameter 'Amount'".
            string location = "Parameter '" + parameterMapping.ParameterId.Name + "'";
            if (parameterMapping.Argument == null)
            {
                // A missing argument is reported once, and no expression check follows.
                problems.AddError(ProblemDescriptions.CE0126__MISSING_VALUE(parameterMapping.ParameterId.Name)).At(origin, location);
                return;
            }

            parameterMapping.Argument.Check(origin, problems, location);
        }
    }
}
