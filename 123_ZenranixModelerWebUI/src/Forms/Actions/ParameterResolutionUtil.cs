/*
 * Checks, edits, exports and repairs the argument mappings that link a page call to the parameters
 * of the flow or document it calls. CheckSignature reports problems in a fixed order, first
 * InvalidMappings and then CheckMappings, which in turn uses ParametersWithVariable and
 * CollectArguments. Every per-parameter lookup goes through ParameterMappingFor, which returns the
 * call's existing mapping for that parameter or a fresh one from CreateMapping. A variable is
 * taken from an explicit initialized mapping or else derived from the available page variables.
 * RefreshMappings removes duplicate and invalid mappings first and then lets OnPostInsert add
 * mappings that can be inferred.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.NanoflowSettings;
using Zenranix.Modeler.WebUI.Pages;
using Newtonsoft.Json;
using Description = Zenranix.Modeler.Utility.Description;

namespace Zenranix.Modeler.WebUI.Forms.Actions;
public static class ParameterResolutionUtil
{
    /// <summary>
    /// Returns early when the callee is missing or any mapping is invalid, so the per-parameter
    /// checks never run against stale mappings. The return-type error does not return, so it can
    /// appear together with the later errors.
    /// </summary>
    public static void CheckSignature<TFlow, TMapping>(IPageFlowCall<TFlow, TMapping> flowCall, FlowSettingsConfig config,
        IProblems problems) where TFlow : class, IMicroflowBase
        where TMapping : class, IFlowParameterMapping
    {
        // Lower-cased name of the allowed callee type, used only inside the problem messages.
        var calleeDescription = flowCall.AllowedCalleeType.Name.ToString().ToLower();

        // Check expressions
        flowCall.ParameterMappings.ForEach(m => m.Expression?.Check(flowCall, problems));

        // Check nonempty callee if required
        if (flowCall.CalleeId is null)
        {
            string description = Description.Type(flowCall.GetSelectableElement());
            // A configured required message replaces the generic select-a-flow error, so exactly
            // one of the two errors is added.
            if (config.RequiredMessage is { } requiredMessage)
            {
                problems.AddError(ProblemDescriptions.CE2633__NANO_OR_MICROFLOW_CALLEE_ID_NULL(requiredMessage))
                    .AtProperty(flowCall, config.PropertyName);
                return;
            }

            problems.AddError(
                    ProblemDescriptions.CE0571__SELECT_A_NANO_OR_MICROFLOW(calleeDescription, description))
                .AtProperty(flowCall, config.PropertyName);
            return;
        }

        // Check resolves
        var callee = IdentifierUtil.Resolve(flowCall.CalleeId, flowCall);

        // Check typing
        if (config.ReturnType.IsKnown && !callee.ReturnType.CanBeUsedAs(flowCall, config.ReturnType))
        {
            problems
                .AddError(
                    ProblemDescriptions.CE5012__INCORRECT_RETURN_TYPE(calleeDescription,
                        config.ReturnType.ToString()))
                .AtProperty(flowCall, config.PropertyName).At(callee);
        }

        // A single refresh error stands for all invalid mappings, and no per-parameter errors
        // follow it.
        var mappingsWithInvalidTypes = InvalidMappings(flowCall).ToArray();
        if (mappingsWithInvalidTypes.Any())
        {
            string name = Description.TypeAndName(callee);
            problems
                .AddError(ProblemDescriptions
                    .CE0115__ARGUMENTS_PASSED_TO_DOCUMENT_DO_NOT_MATCH_EXPECTED_PARAMETERS_AND_NEED_TO_BE_REFRESHED(
                        name))
                .AtProperty(flowCall, config.PropertyName).At(callee);
            return;
        }

        var (parametersNotConfigured, parametersNotAvailable) = CheckMappings(flowCall);

        // Unconfigured optional parameters add no problem; only required ones do.
        foreach (var p in parametersNotConfigured
                     .Where(p => p.IsRequired))
        {
            problems.AddError(ProblemDescriptions.CE1571__NO_ARGUMENT_HAS_BEEN_SELECTED_FOR_PARAMETER(p.Name))
                .AtProperty(flowCall, config.PropertyName);
        }

        if (parametersNotAvailable.Any())
        {
            // Quoted parameter names are joined by CommasAnd, and a null result becomes an empty
            // string.
            string firstList = StringUtil
                .CommasAnd(parametersNotAvailable.Select(p => $"'{p.Name}'")) ?? string.Empty;

            // With two unavailable parameters the message gets "s" and "do"; with one it gets ""
            // and "does".
            string s = parametersNotAvailable.Length > 1 ? "s" : "";

            string s2 = parametersNotAvailable.Length > 1 ? "do" : "does";

            string name = flowCall.GetSelectableElement() is INamedDocumentObject widgetWithName
                ? $"'{widgetWithName.Name}'"
                : "the widget";

            // The unavailable-parameter error is only raised when the page offers no variables at
            // all; otherwise unavailable parameters add no problem here.
            if (!PageVariable.GetAllAvailable(flowCall, null).ToArray().Any())
            {
                problems.AddError(
                        ProblemDescriptions.CE1573__PARAMETER_SELECTED_MICROFLOW_EXPECTING_NO_ARGUMENTS_AVAILABLE(s,
                            firstList, calleeDescription, s2, name))
                    .AtProperty(flowCall, config.PropertyName).At(callee);
            }
        }
    }

    /// <summary> Collect all the arguments of the call. </summary>
    /// <returns> Null if the call has no callee </returns>
    [CanBeNull]
    public static IEnumerable<ArgumentInfo> CollectArguments<TCallee, TParameter, TMapping>(
        IPageDocumentCall<TCallee, TParameter, TMapping> call)
        where TCallee : class, ICallableDocument<TParameter>
        where TParameter : class, ICallableDocumentParameter
        where TMapping : class, IPageVariableMapping<TParameter>
    {
        // Returns null when the callee id does not resolve to a TCallee, and callers must handle
        // that null.
        var callee = ((IIdentifier)call.CalleeId).ApplyResolve<TCallee>(call);

        if (callee is null)
        {
            return null;
        }

        var parameters = callee.GetParameters();

        // Computed once and shared by every parameter's closure, so each parameter does not query
        // the page again.
        var allVariables = PageVariable.GetAllAvailable(call, null).ToArray();

        return parameters
            .Select(parameter =>
            {
                // Variables whose type fits the parameter; the setter and CheckMappings use this
                // count and list.
                var matchingVariables = allVariables
                    .Where(p => p.Type.CanBeUsedAs(call, parameter.Type))
                    .ToArray();

                // This can be a fresh mapping that is not yet in the call; the setter adds it only
                // when no mapping for the same parameter id exists.
                var parameterMapping = ParameterMappingFor(call, parameter);

                return new ArgumentInfo
                {
                    Name = parameter.Name,
                    Type = parameter.Type,
                    Getter = () => parameterMapping switch
                    {
                        IFlowParameterMapping { Expression: { } } pme => (default,
                            pme.Expression),
                        _ => (parameterMapping.Variable, default),
                    },
                    Setter = v =>
                    {
                        // Flow mappings take the tuple's expression, which may be null. Other
                        // mappings throw when fewer than two variables match the parameter type.
                        if (parameterMapping is IFlowParameterMapping microflowMapping)
                        {
                            microflowMapping.Expression = v.Item2;
                        }
                        else if (matchingVariables.Length < 2)
                        {
                            throw new InvalidOperationException();
                        }

                        // Choosing a default variable removes the mapping, after which
                        // GetDerivedVariableFromMapping falls back to an available default
                        // variable.
                        if (v.Item1 is { IsDefault: true })
                        {
                            call.ParameterMappings.Remove(parameterMapping);
                            return;
                        }

                        // Adding only when the parameter id is absent keeps the call free of the
                        // duplicates that InvalidMappings would flag.
                        if (call.ParameterMappings.Any(p => p.ParameterId.Equals(parameterMapping.ParameterId)) ==
                            false)
                        {
                            call.ParameterMappings.Add(parameterMapping);
                        }

                        // IsUsing is false for a null or different variable, so the assignment
                        // only happens on a real change.
                        if (parameterMapping.IsUsing(v.Item1) == false)
                        {
                            parameterMapping.Variable = v.Item1;
                        }
                    },
                    MatchingVariables = matchingVariables
                };
            });
    }

    /// <summary>
    /// ParametersWithExpression sets at most one of Variable and Expression.
    /// </summary>
    private record ParameterWithExpression(
        ICallableDocumentParameter Parameter,
        PageVariable? Variable,
        MicroflowExpression? Expression);
    

    /// <summary>
    /// Writes one JSON object per parameter, keyed by the parameter name: "widget" and "source" for
    /// a variable, or "expression" and "kind" for an expression. A parameter with neither a
    /// variable nor an expression is left out of the output.
    /// </summary>
    public static void WriteParameterResolution<TCallee, TParameter, TMapping>(
        IPageDocumentCall<TCallee, TParameter, TMapping> call,
        JsonWriter writer, IExportContext context)
        where TCallee : class, ICallableDocument<TParameter>
        where TParameter : class, ICallableDocumentParameter
        where TMapping : class, IPageVariableMapping<TParameter>
    {
        foreach (var (parameter, pageVariable, expression) in ParametersWithExpression(call))
        {
            if (pageVariable is not null)
            {
                writer.WriteStartObjectProperty(parameter.Name);
                writer.WriteProperty("widget", pageVariable.GetExportId(context));
                writer.WriteProperty("source", pageVariable.GetExportSource());
                writer.WriteEndObject();
            }
            else if (expression is not null)
            {
                writer.WriteStartObjectProperty(parameter.Name);
                writer.WritePropertyName("expression");
                ParameterisedExpressionWriter.Write(expression, writer, context);
                // For example, a list-typed parameter gets kind "list".
                writer.WriteProperty("kind", GetExportType(parameter.Type));
                writer.WriteEndObject();
            }
        }
    }

    /// <summary>
    /// Takes the first available variable whose source is neither DataSource nor AllPages, and
    /// returns (null, null) when there is none.
    /// </summary>
    public static (string?, string?) ResolveContextParameter(IDocumentObject element, IExportContext context)
    {
        PageVariable? pageVariable = PageVariable.GetAllAvailable(element, static p =>
                p.Source is not PageVariableSource.DataSource and not PageVariableSource.AllPages)
            .FirstOrDefault();
        // The export id can be null if the variable corresponds to a parameter added by the call 
        // in another way and that has not been refreshed.
        return (pageVariable?.GetExportId(context), pageVariable?.GetExportSource());
    }

    /// <summary>
    /// Proposes parameters for a new flow from the available variables of known type, excluding
    /// AllPages and DataSource sources. FormParameter is grouped as Object, so a form parameter and
    /// an object variable with the same name key collapse into one. The name key is the non-default
    /// name, or else the widget name, and only the first variable of each group is used. For
    /// example, two unnamed variables on the same widget with sources Object and FormParameter
    /// yield one ParameterInfo, named from type.ToParameterName().
    /// </summary>
    public static IEnumerable<ParameterInfo> GetNewFlowParameters(IDocumentObject element)
    {
        return PageVariable.GetAllAvailable(element,
                av => av.Source is not (PageVariableSource.AllPages or PageVariableSource.DataSource))
            .Where(p => p.Type.IsKnown)
            .Select(p => (p, type: p.Type, nonDefaultName: p.NonDefaultName(true), widgetName: p.WidgetId?.Name,
                source: p.Source is PageVariableSource.FormParameter ? PageVariableSource.Object : p.Source))
            .GroupBy(t => (name: t.nonDefaultName ?? t.widgetName, t.source))
            .Select(g =>
            {
                var (p, type, nonDefaultName, _, _) = g.First();
                return new ParameterInfo(nonDefaultName ?? type.ToParameterName(), type, p);
            });
    }

    public static IEnumerable<(TParameter Parameter, PageVariable? PageVariable)> ParametersWithVariable<TCallee, TParameter, TMapping>(
        this IPageDocumentCall<TCallee, TParameter, TMapping> call)
        where TCallee : class, ICallableDocument<TParameter>
        where TParameter : class, ICallableDocumentParameter
        where TMapping : class, IPageVariableMapping<TParameter>
    {
        // Casts each result of the non-generic overload back to TParameter.
        return ParametersWithVariable((IPageDocumentCall)call).Select(t => ((TParameter)t.Item1, t.Item2));
    }

    public static IEnumerable<(ICallableDocumentParameter Parameter, PageVariable? PageVariable)> ParametersWithVariable(this IPageDocumentCall call)
    {
        // Uses call.Callee directly, with no null check like the one in CollectArguments.
        return call.Callee.GetParameters().Select(parameter =>
        {
            var parameterMapping = ParameterMappingFor(call, parameter);
            return (parameter, GetDerivedVariableFromMapping(parameterMapping, call.AllowImplicitNonDefaultMapping));
        });
    }

    private static IEnumerable<ParameterWithExpression> ParametersWithExpression(IPageDocumentCall call)
    {
        return call.Callee.GetParameters().Select(parameter =>
        {
            var parameterMapping = ParameterMappingFor(call, parameter);
            // An expression takes precedence; the variable is only derived when the flow mapping
            // has no expression.
            if (parameterMapping is IFlowParameterMapping { Expression: { } } flowParameterMapping)
            {
                return new ParameterWithExpression(parameter, null, flowParameterMapping.Expression);
            }

            var pageVariable =
                GetDerivedVariableFromMapping(parameterMapping, call.AllowImplicitNonDefaultMapping);
            return new ParameterWithExpression(parameter, pageVariable, null);
        });
    }

    /// <summary>
    /// An explicit, initialized variable wins. Otherwise it takes the first available variable for
    /// the mapping that is default, or simply the first one when implicit non-default mapping is
    /// allowed. If none applies, the mapping's own variable is returned, which may be null or
    /// uninitialized.
    /// </summary>
    private static PageVariable? GetDerivedVariableFromMapping(IPageVariableMapping mapping,
        bool allowImplicitNonDefaultMapping)
    {
        if (mapping.Variable is { IsUninitialized: false })
        {
            return mapping.Variable;
        }

        return PageVariable.GetAvailableFor(mapping).ToArray()
            .FirstOrDefault(p =>
                p.IsDefault
                || allowImplicitNonDefaultMapping) ??
               mapping.Variable;
    }

    private static TMapping ParameterMappingFor<TCallee, TParameter, TMapping>(
        IPageDocumentCall<TCallee, TParameter, TMapping> call,
        IIdentifiable parameter)
        where TCallee : class, ICallableDocument<TParameter>
        where TParameter : class, ICallableDocumentParameter
        where TMapping : class, IPageVariableMapping<TParameter>
        => (TMapping)ParameterMappingFor((IPageDocumentCall)call, parameter);

    /// <summary>
    /// When several mappings share a parameter id, only the first is returned.
    /// </summary>
    private static IPageVariableMapping ParameterMappingFor(IPageDocumentCall call, IIdentifiable parameter)
        => call.ParameterMappings.FirstOrDefault(pm => pm.ParameterId.Equals(parameter.Identifier)) ??
           call.CreateMapping(parameter.Identifier);

    /// <summary>
    /// Evaluated lazily over ParameterMappings. A mapping is invalid when its parameter id is not
    /// among the callee's parameters, when it has a variable that is not valid, when its id is null
    /// or does not resolve, or when its id occurs more than once. Every copy of a duplicated id is
    /// flagged, not just the extra ones.
    /// </summary>
    public static IEnumerable<TMapping> InvalidMappings<TCallee, TParameter, TMapping>(
        IPageDocumentCall<TCallee, TParameter, TMapping> call)
        where TCallee : class, ICallableDocument<TParameter>
        where TParameter : class, ICallableDocumentParameter
        where TMapping : class, IPageVariableMapping<TParameter>
    {
        var callee = ((IIdentifier)call.CalleeId).ApplyResolve<TCallee>(call);

        var callParameters = callee.GetParameters().Select(p => p.Identifier).ToSet();

        var duplicateParameters = call.ParameterMappings
            .Select(pm => pm.ParameterId)
            .Duplicates();

        return call.ParameterMappings.Where(pm =>
        {
            if (callParameters.Contains(pm.ParameterId) == false)
            {
                return true;
            }

            if (pm.Variable is not null and { IsValid: false })
            {
                return true;
            }

            TParameter? p = pm.ParameterId is null
                ? default
                : IdentifierUtil.Resolve(pm.ParameterId, pm);
            if (p is null)
            {
                return true;
            }

            return duplicateParameters.Contains(pm.ParameterId);
        });
    }

    private static bool IsUsing<TParameter>(this IPageVariableMapping<TParameter> parameterMapping,
        PageVariable? pageVariable) where TParameter : class, ICallableDocumentParameter
    {
        // Returns false for a mapping with no variable, even when pageVariable is also null.
        return parameterMapping.Variable is not null
               && parameterMapping.Variable.IsEqual(pageVariable);
    }

    /// <param name="parametersWithVariable">as an optimization</param>
    public static (TParameter[] UnconfiguredParameters,
        TParameter[] UnavailableParameters)
        CheckMappings<TParameter, TCallee, TMapping>(IPageDocumentCall<TCallee, TParameter, TMapping> call,
            IEnumerable<(TParameter, PageVariable?)>? parametersWithVariable = null)
        where TParameter : class, ICallableDocumentParameter
        where TCallee : class, ICallableDocument<TParameter>
        where TMapping : class, IPageVariableMapping<TParameter>
    {
        // Keeps parameters whose derived variable is null or not valid. When none remain, empty
        // arrays are returned and CollectArguments is never called.
        var uninitializedParameters = (parametersWithVariable ?? ParametersWithVariable(call))
            .Where(x => x.Item2 is not { IsValid: true }).ToArray();

        if (!uninitializedParameters.Any())
        {
            return ([], []);
        }

        var arguments = CollectArguments(call)?.ToArray();
        List<TParameter> unconfiguredParameters = new();
        List<TParameter> unavailableParameters = new();
        // Expressions count as a way to configure a parameter only for MicroflowSettings and
        // IHasNanoflowSettings calls.
        bool callSupportsExpressions = call is MicroflowSettings or IHasNanoflowSettings;

        uninitializedParameters.ForEach(x =>
        {
            var argument = arguments?.FirstOrDefault(a => a.Name == x.Item1.Name);

            // A parameter is unconfigured when its variable is missing or uninitialized, it has an
            // argument with no expression, and expressions are supported or some variable matches.
            // For example, a missing variable with two matching variables is unconfigured, while
            // one with no matches on a call that cannot use expressions is unavailable.
            if ((x.Item2 is null or { IsUninitialized: true }))
            {
                if (argument is not null && argument.Getter.Invoke().Item2 is null)
                {
                    if (callSupportsExpressions || argument.MatchingVariables.Any())
                    {
                        // the parameter is maybe not initialized
                        unconfiguredParameters.Add(x.Item1);
                        return;
                    }
                }
            }

            // The getter is called again here, and a parameter whose value comes from an
            // expression goes into neither list.
            if (argument?.Getter.Invoke().Item2 is not null)
            {
                // the expression says it's there
                return;
            }

            // This includes parameters that have a variable which is set but not valid and no
            // expression.
            unavailableParameters.Add(x.Item1);
        });

        return (unconfiguredParameters.ToArray(), unavailableParameters.ToArray());
    }

    /// <summary>
    /// For each callee parameter with no mapping, adds a mapping only when exactly one variable is
    /// available, it is not default, and implicit non-default mapping is off. For example, three
    /// candidates or a single default candidate add nothing; in the default case
    /// GetDerivedVariableFromMapping resolves the default implicitly anyway.
    /// </summary>
    public static void OnPostInsert<TParameter, TCallee, TMapping>(
        IPageDocumentCall<TCallee, TParameter, TMapping> call)
        where TParameter : class, ICallableDocumentParameter
        where TCallee : class, ICallableDocument<TParameter>
        where TMapping : class, IPageVariableMapping<TParameter>
    {
        var callee = call.Callee;

        if (callee is null)
        {
            return;
        }

        callee.GetParameters()
            .Where(p => call.ParameterMappings
                .Any(m => m.ParameterId.Equals(p.Identifier)) == false)
            .ForEach(p =>
            {
                var mapping = call.CreateMapping(p.Identifier);
                var variables = PageVariable.GetAvailableFor(mapping).ToArray();

                if (variables.Any(v => v.IsDefault) == false && variables.Length == 1 &&
                    call.AllowImplicitNonDefaultMapping == false)
                {
                    mapping.Variable = variables[0];
                    call.AddMapping(mapping);
                }
            });
    }

    /// <summary> Returns true if something changes! </summary>
    public static bool RefreshMappings<TCallee, TParameter, TMapping>(
        IPageDocumentCall<TCallee, TParameter, TMapping> call)
        where TCallee : class, ICallableDocument<TParameter>
        where TParameter : class, ICallableDocumentParameter
        where TMapping : class, IPageVariableMapping<TParameter>
    {
        var callee = ((IIdentifier)call.CalleeId).ApplyResolve<TCallee>(call);
        if (callee is null)
        {
            return false;
        }

        // Remove duplicates
        var duplicates = call.ParameterMappings
            .Select(pm => pm.ParameterId)
            .Duplicates()
            .SelectMany(p =>
                call.ParameterMappings
                    .Where(pm => pm.ParameterId.Equals(p))
                    .Reverse()
                    .Skip(1))
            .ToArray();
        // Removing duplicates first means the surviving mapping for an id is no longer flagged as
        // a duplicate by InvalidMappings below.
        call.ParameterMappings.RemoveMany(duplicates);

        // Remove Invalid Mappings
        var invalidMappings = InvalidMappings(call).ToList();
        if (invalidMappings.Any())
        {
            call.ParameterMappings.RemoveMany(invalidMappings);
        }

        // Insert missing
        if (CheckMappings(call).UnconfiguredParameters.Any())
        {
            OnPostInsert(call);
        }

        // Only removals are reported; mappings added by OnPostInsert do not change the result.
        return invalidMappings.Any() || duplicates.Length > 0;
    }
    
    private static string? GetExportType(DataType dataType)
        => dataType.IsList ? "list" :
            dataType.IsObject ? "object" : "primitive";

    /// <summary>
    /// One callee parameter as seen by an editor, whose Getter and Setter exchange a (variable,
    /// expression) pair.
    /// </summary>
    public class ArgumentInfo
    {
        public string Name { get; init; }

        public DataType Type { get; init; }

        public PageVariable[] MatchingVariables { get; init; }

        public Func<(PageVariable, MicroflowExpression)> Getter { get; init; }

        public Action<(PageVariable, MicroflowExpression)> Setter { get; init; }
    }
}
