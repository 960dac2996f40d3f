/*
 * Builds a preview string from a client template by keeping its literal text and replacing each
 * parameter placeholder with a brace-wrapped label taken from the matching parameter.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.WebUI.Pages;
using System;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Texts
{
    public static class ClientTemplatePreviewHelper
    {
        /// <summary>
        /// Preview text for client template, fake binding expressions by using the parameter name with curly braces
        /// </summary>
        public static string FormatClientTemplateForPreview(ClientTemplate clientTemplate)
        {
            // A null template object or an empty template yields an empty preview.
            if (string.IsNullOrEmpty(clientTemplate?.Template))
            {
                return string.Empty;
            }

            // Non-string parsed elements are cast to int and matched on parameter Index; an
            // unmatched index gives null, which GetParameterReplacement turns into "{Missing
            // parameter}". Parts are joined with no separator.
            return EnumerableUtil.Separated(Enumerable.Select<object, object>(TemplateUtil.ParseElements(clientTemplate.Template),
                e => e is string ? e :
                    GetParameterReplacement(Enumerable.FirstOrDefault<ClientTemplateParameter>(clientTemplate.Parameters,
                        p => p.Index == (int)e))), "");
        }

        private static string GetParameterReplacement(ClientTemplateParameter parameter)
        {
            // Checks run in order (expression, then attribute path, then source variable), and the
            // first one present wins.
            if (parameter?.Expression != null)
            {
                return "{" + StringUtil.TruncateWithEllipsis(parameter.Expression.ToString(), 26) + "}";
            }
            if (parameter?.AttributePath != null)
            {
                string str = parameter.AttributePath.AttributeId.Name;
                // Only the attribute name is shown, and a path with steps gets a "…/" prefix, e.g.
                // "{…/Name}".
                return "{" + (parameter.AttributePath.HasSteps ? "…/" : "") + str + "}";
            }
            if (parameter?.SourceVariable?.LocalVariableId != null)
            {
                return "{" + parameter.SourceVariable.Name + "}";
            }
            return "{Missing parameter}";
        }
    }
}
