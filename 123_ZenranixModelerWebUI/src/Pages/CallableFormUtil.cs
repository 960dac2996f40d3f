/*
 * Extension helpers for callable forms that choose a free parameter name and collect the parameter
 * names a form actually references. A unique name is the first of preferredName, preferredName_2,
 * preferredName_3 and so on that matches no existing name when compared without case. The set of
 * used names merges names from local usages, expressions, conditional expressions, unmapped
 * page-call parameters and XPath constraints.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Pages
{
    public static class CallableFormUtil
    {
        public static string? GetUniqueParameterName(this ICallableForm form, [NotNull] string preferredName)
        {
            return GetUniqueParameterName(preferredName, form.GetAllStorageObjects<INamedElement>().Select(e => e.Name).ToSet());
        }

        public static string? GetUniqueParameterName([NotNull] string preferredName, ISet<string?> existingNames)
        {
            // For example, with existing names {"Order", "order_2"} and preferred name "Order",
            // both "Order" and "Order_2" collide, so the result is "Order_3".
            return GetNameCandidates(preferredName).First((string name) => !existingNames.Any((string n) => StringUtil.EqualsIgnoreCase(n, name)));
        }

        /// <summary>
        /// This sequence never ends by itself, so callers must stop after taking what they need, as
        /// First does.
        /// </summary>
        private static IEnumerable<string?> GetNameCandidates(string preferredName)
        {
            yield return preferredName;
            for (int i = 2; ; i++)
            {
                yield return preferredName + "_" + i;
            }
        }

        public static ISet<string?> FindUsedParameterNames(this ICallableForm form)
        {
            HashSet<string?> existingFormParameters = form.Parameters.Select((IFormParameter p) => p.Name).ToSet();
            IEnumerable<string?> usedFormParametersInTheirParamExpressions = LocalUsages.Collect(form)
                .Select(u => u.LocalIdentifier)
                .Where(id => IsFormParameter(id.ReferredType))
                .Select(id => id.Name);
            IEnumerable<MicroflowExpression?> expressions = form.GetAllExpressions()
                .Select(e => e.Item2);
            // Only conditional settings with an AttributeId contribute a computed expression, and
            // null expressions are dropped.
            IEnumerable<MicroflowExpression?> conditionalExpressions = form.GetAllStorageObjects<IConditionalSettingsImpl>()
                .Where(c => c.AttributeId != null)
                .SelectNotNull(c => c.ComputedExpression);
            IEnumerable<string?> usedInExpressions = expressions.Concat(conditionalExpressions)
                .SelectMany(e => e.GetReferredIdentifiers().Where(id => IsFormParameter(id.ResolvedType)))
                .Select(id => id.Name);
            // For each callee parameter that has no mapping with the same name, the first
            // available page variable of a compatible known type counts as used. Its name is
            // recorded only when that variable is not a widget and comes from a page or snippet
            // parameter. A call with a null Callee contributes nothing.
            IEnumerable<string?> usedByPageCalls = form.GetAllStorageObjects<IPageDocumentCall>()
                .SelectMany(c => c.Callee?.GetParameters()
                    .Where(p => c.ParameterMappings.All((IPageVariableMapping m) => m.ParameterId.Name != p.Name))
                    .SelectNotNull(p => PageVariable.GetAllAvailable(c, (PageVariable v) => v.Type.IsKnown && v.Type.CanBeUsedAs(v, p.Type)).FirstOrDefault())
                    .Where(v => v.WidgetId == null)
                    .SelectNotNull(v => v.PageParameterId?.Name ?? v.SnippetParameterId?.Name)
                    ?? Array.Empty<string>());
            // XPath variable names are kept only when they exactly match an existing form
            // parameter name.
            IEnumerable<string?> usedInXPathConstraints = form.GetAllXPathConstraints()
                .SelectMany(x => x.Item2.GetReferredVariables())
                .Distinct()
                .Intersect(existingFormParameters);
            return usedFormParametersInTheirParamExpressions.Concat(usedInExpressions).Concat(usedByPageCalls).Concat(usedInXPathConstraints).ToSet();
        }

        /// <summary>
        /// This returns true for IFormParameter itself and for any type that implements it.
        /// </summary>
        private static bool IsFormParameter(Type type)
        {
            return typeof(IFormParameter).IsAssignableFrom(type);
        }
    }
}
