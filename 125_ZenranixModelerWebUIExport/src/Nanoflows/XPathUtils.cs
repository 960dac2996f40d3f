/*
 * Lists the query parameters an XPath constraint needs, one for each distinct name built from a
 * variable expression and the member it reads; an absent constraint gives none.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;
using VariableExpr = Zenranix.Modeler.XPathConstraints.VariableExpr;
using AssociationStep = Zenranix.Modeler.XPathConstraints.AssociationStep;
using AttributeStep = Zenranix.Modeler.XPathConstraints.AttributeStep;
using static MoreLinq.Extensions.DistinctByExtension; // DistinctBy on net48

namespace Zenranix.Modeler.WebUI.Export.Nanoflows
{
    internal static class XPathUtils
    {
        public static IEnumerable<(string Name, VariableExpr VariableExpr)> GatherQueryParametersFor(Option<XPathConstraint> xPathConstraint)
        {
            var exprs = xPathConstraint.ValueOrDefault()?.GetAllExprs<VariableExpr>()
                ?? Enumerable.Empty<VariableExpr>();

            return exprs.Select(expr =>
                {
                    // An association step binds the association's full name and any attribute
                    // other than "id" binds that attribute; reading "id", or no member, binds the
                    // bare variable.
                    var bindingName = expr.Member switch
                    {
                        AssociationStep association => association.AssociationId.FullName,
                        AttributeStep attribute when attribute.Attribute != "id" => attribute.Attribute,
                        _ => null
                    };

                    // For example, variable Order reading attribute Total gives "Order$Total";
                    // DistinctBy keeps the first expression for each name, so repeated reads
                    // become one parameter.
                    return (Name: bindingName != null ? $"{expr.VariableName}${bindingName}" : expr.VariableName, VariableExpr: expr);
                })
                .DistinctBy(x => x.Name);
        }
    }
}
