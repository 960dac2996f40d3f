/*
 * Turns a list of database constraints into one XPath predicate, joining each exported constraint
 * with " and " inside square brackets, or into an empty string when there are none. Boolean
 * attributes become a bare name or not(name). Other attributes are compared with the constraint
 * value, which is left unquoted for numeric types, single-quoted otherwise, and replaced by the
 * empty keyword when missing. Unsupported operators throw.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database;
using Zenranix.Common.Util;
using System.Linq;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Export.Util
{
    [Service]
    public class DatabaseConstraintExporter : IDatabaseConstraintExporter
    {
        public string GenerateXPath(IEnumerable<DatabaseConstraint> databaseConstraints)
        {
            // Materialised so the emptiness check and the join do not enumerate and export twice.
            var expressions = databaseConstraints.Select(Export).ToArray();
            if (!expressions.Any())
            {
                return "";
            }
            return "[" + expressions.Separated(" and ") + "]";
        }

        private string Export(DatabaseConstraint constraint)
        {
            var attribute = constraint.AttributeId.Resolve(constraint);
            
            // Only Equals and NotEquals apply to booleans. Equals yields the bare name only for
            // "true", and NotEquals only for "false". Any other value, including an empty one,
            // yields not(name), so Active != true becomes not(Active).
            if (attribute.Type is BooleanAttributeType)
            {
                switch (constraint.Operator)
                {
                    case DatabaseConstraintOperator.Equals:
                        return constraint.Value != "true" ? $"not({attribute.Name})" : attribute.Name;
                    case DatabaseConstraintOperator.NotEquals:
                        return constraint.Value != "false" ? $"not({attribute.Name})" : attribute.Name;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // A null or empty value compares against the XPath keyword empty, for example
            // Name=empty.
            var value = "empty";
            if (!string.IsNullOrEmpty(constraint.Value))
            {
                // Numeric values are inserted verbatim, as in Price>10. Everything else is quoted,
                // as in City='Paris'.
                value = attribute.Type is NumericAttributeTypeBase ? constraint.Value : QuoteForXPath(constraint.Value);
            }
            
            switch (constraint.Operator)
            {
                case DatabaseConstraintOperator.Equals:
                    return $"{attribute.Name}={value}";
                case DatabaseConstraintOperator.NotEquals:
                    return $"{attribute.Name}!={value}";
                case DatabaseConstraintOperator.Contains:
                    return $"contains({attribute.Name},{value})";
                case DatabaseConstraintOperator.NotContains:
                    return $"not(contains({attribute.Name},{value}))";
                case DatabaseConstraintOperator.LessThan:
                    return $"{attribute.Name}<{value}";
                case DatabaseConstraintOperator.LessThanOrEquals:
                    return $"{attribute.Name}<={value}";
                case DatabaseConstraintOperator.GreaterThan:
                    return $"{attribute.Name}>{value}";
                case DatabaseConstraintOperator.GreaterThanOrEquals:
                    return $"{attribute.Name}>={value}";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// Wraps the text in single quotes and doubles any embedded quote, so it's becomes 'it''s'.
        /// </summary>
        private static string QuoteForXPath(string value)
        {
            return $"'{value.Replace("'", "''")}'";
        }
    }
}
