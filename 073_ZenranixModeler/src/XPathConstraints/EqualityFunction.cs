/*
 * Type-checks a two-argument equality-style comparison and returns Boolean, or Unknown after
 * reporting an error. A string literal compared with a Boolean or an enumeration is checked as a
 * value rather than as a type. Any other pair must be compatible in at least one direction.
 * Associations may not be compared with 'empty'.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
    internal class EqualityFunction : FunctionDefinitionBase<Expr>
    {
        public EqualityFunction(string name) : base(name)
        {
        }

        public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
        {
            // Assumes exactly two arguments, the left-hand side first.
            Expr lhsExpr = arguments[0];
            Expr termExpr = arguments[1];
            DataType lhsType = argumentTypes[0];
            DataType termType = argumentTypes[1];

            if (lhsType.IsBoolean || lhsType.IsEnumeration)
            {
                // Only a string literal on the right gets this value check; other right-hand sides
                // fall through to the general compatibility check.
                if (termExpr is LiteralExpr && termType.Kind == DataTypeKind.String)
                {
                    string value = ((LiteralExpr)termExpr).GetText();

                    if (lhsType.IsBoolean)
                    {
                        // The comparison ignores case, so 'TRUE' and 'False' are accepted, while
                        // 'yes' is rejected.
                        if (value.ToLowerInvariant() != "true" && value.ToLowerInvariant() != "false")
                        {
                            errors.LegacyAddError($"'{value}' is not a valid Boolean value.", range);
                            return DataType.Unknown;
                        }
                    }
                    else if (lhsType.IsEnumeration)
                    {
                        IEnumeration enumeration = context.GetProject().Resolve<IEnumeration>(lhsType.EnumerationId);
                        // If the enumeration cannot be resolved, the literal is not checked and is
                        // accepted.
                        if (enumeration != null && enumeration.FindValue(value) == null)
                        {
                            errors.LegacyAddError($"'{value}' is not a valid enumeration value for {lhsType}.", range);
                            return DataType.Unknown;
                        }
                    }

                    // An accepted literal returns Boolean at once, skipping the compatibility and
                    // 'empty' checks below.
                    return DataType.Boolean;
                }
            }

            if (!CheckCompatibleTypes(context, lhsType, termType))
            {
                errors.LegacyAddError($"Incompatible expression types: {lhsType}, {termType}.", range);
                return DataType.Unknown;
            }

            // && binds tighter than ||, so this catches 'empty' on either side when the other side
            // is an association path.
            if (lhsType.IsEmpty && IsAssociation(termExpr) || termType.IsEmpty && IsAssociation(lhsExpr))
            {
                errors.LegacyAddError("Associations cannot be compared to 'empty'.", range);
                return DataType.Unknown;
            }

            return DataType.Boolean;
        }

        private static bool CheckCompatibleTypes(IHasContext context, DataType lhsType, DataType rhsType)
        {
            // In a Date time, a string that conforms to datetime specifications. Even after setting a date and time in the modeler, the date 
            // fields are eventually converted to a string.
            if (lhsType.Kind == DataTypeKind.DateTime && rhsType.Kind == DataTypeKind.String)
            {
                return true;
            }

            // The types are compatible if either side can be used as the other.
            return lhsType.CanBeUsedAs(context, rhsType) || (rhsType.CanBeUsedAs(context, lhsType));
        }

        private static bool IsAssociation(Expr expr)
        {
            // An association path is a location path whose last step is an AssociationStep.
            return expr is LocationPath && ((LocationPath)expr).Path.LastStep is AssociationStep;
        }
    }
}
