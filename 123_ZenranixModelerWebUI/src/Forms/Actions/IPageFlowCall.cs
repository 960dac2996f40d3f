/*
 * Declares a page call to a flow with parameter mappings, and an extension that postprocesses each
 * mapping's expression. The expression is postprocessed against the type of the matching parameter
 * of the called flow.
 */
using System;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Model;
using Zenranix.Modeler.Projects;
using System.Linq;

using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;


namespace Zenranix.Modeler.WebUI.Forms.Actions;

public interface IPageFlowCall<out TFlow, TMapping> : IPageDocumentCall<TFlow, IMicroflowParameter, TMapping>
    where TFlow: class, IMicroflowBase
    where TMapping: class, IFlowParameterMapping
{
}

/// <summary>
/// The flow calls' postprocessing (an extension: the net48 runtime has no interface method
/// bodies); the implementers' IPostprocess.Postprocess calls it.
/// </summary>
public static class PageFlowCallExtensions
{
    public static void PostprocessFlowCall<TFlow, TMapping>(this IPageFlowCall<TFlow, TMapping> call)
        where TFlow: class, IMicroflowBase
        where TMapping: class, IFlowParameterMapping
    {
        var flow = call.CalleeId.Resolve(call);
        var parameters = flow?.GetParameters();
        // If the callee does not resolve or returns no parameters, no mapping is postprocessed.
        if (parameters == null) return;
        call.ParameterMappings.ForEach(mapping =>
        {
            if (mapping.Expression == null) return;

            // A mapping whose parameter id matches no parameter of the flow gets DataType.Unknown
            // as its expression type.
            var dataType = parameters.FirstOrDefault(p => p.Identifier.Equals(mapping.ParameterId))?.Type ?? DataType.Unknown;
            var expressionContext = PageExpressionContext.ForCallFlowExpression(call, dataType);
            mapping.Expression.PostProcess(expressionContext);
        });
    }
}
