/*
 * Provides shared postprocessing and checking for any IParameterMapping. Postprocessing builds an
 * expression context from the owning document and the given scope variables. It adds the resolved
 * parameter's type as an expected type when the parameter resolves, then post-processes the
 * argument. Checking reports a missing argument for a required parameter, and otherwise checks the
 * argument expression.
 */
using System.Collections.Generic;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    public static class ParameterMappingUtil
    {
        public static void PostprocessParameterMapping(this IParameterMapping parameterMapping, IEnumerable<Variable> scopeVariables)
        {
            if (parameterMapping.Argument != null)
            {
                // The cast requires the mapping's document to be a MicroflowBase; any other
                // document type throws InvalidCastException.
                var context = ((MicroflowBase)parameterMapping.GetDocument()).CreateExpressionContext(scopeVariables);
                var param = parameterMapping.ParameterId.Resolve<ICallableDocumentParameter>(parameterMapping);
                if (param != null)
                    context.ExpectedTypes.Add(param.Type);
                
                parameterMapping.Argument.PostProcess(context);
            }
        }

        public static void CheckParameterMapping(this IParameterMapping parameterMapping, ICallableDocument callee, IDocumentObject origin, IProblems problems)
        {
            var parameter = parameterMapping.ParameterId.Resolve<ICallableDocumentParameter>(parameterMapping);

            // An unresolvable parameter never produces the missing-argument error. Any argument is
            // then still checked, and the interpolated label becomes "Parameter ''".
            if (parameterMapping.Argument == null && parameter != null && parameter.IsRequired)
            {
                var calleeName = callee.TypeAndName(includeColon: true, dotBeforeName: true);
                problems.AddError(ProblemDescriptions.CE0127__MISSING_ARGUMENT_FOR_PARAMETER_OF_DOCUMENT(parameter.Name, calleeName)).At(origin).At(callee);
                return;
            }
            parameterMapping.Argument?.Check(origin, problems, $"Parameter '{parameter}'");
        }
    }
}
