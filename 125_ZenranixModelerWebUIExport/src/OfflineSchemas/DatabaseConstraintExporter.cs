/*
 * Turns one database constraint into an XPath condition on the attribute it names, using the
 * attribute's type to choose between a bare boolean test, an unquoted number or a quoted string.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database;

namespace Zenranix.Modeler.WebUI.Export.OfflineSchemas
{
	internal static class DatabaseConstraintExporter
	{
		public static string Export(DatabaseConstraint constraint)
		{
			var attr = IdentifierUtil.Resolve(constraint.AttributeId, constraint);

			if (attr.Type is BooleanAttributeType)
			{
				switch (constraint.Operator)
				{
					case DatabaseConstraintOperator.Equals:
						// Only the exact text "true" gives the plain test; for example Value
						// "false" on attribute Active yields not(Active).
						return constraint.Value == "true" ? attr.Name : $"not({attr.Name})";
					case DatabaseConstraintOperator.NotEquals:
						// Mirrors Equals: NotEquals "false" yields the plain test, and any other
						// value, including empty, yields the negation.
						return constraint.Value != "false" ? $"not({attr.Name})" : attr.Name;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}

			// An empty or null value compares against the XPath keyword empty rather than a quoted
			// empty string.
			var value = "empty";
			if (!string.IsNullOrEmpty(constraint.Value))
				value = attr.Type is NumericAttributeTypeBase ? constraint.Value : QuoteForXPath(constraint.Value);

			switch (constraint.Operator)
			{
				case DatabaseConstraintOperator.Equals:
					return $"{attr.Name}={value}";
				case DatabaseConstraintOperator.NotEquals:
					return $"{attr.Name}!={value}";
				case DatabaseConstraintOperator.Contains:
					return $"contains({attr.Name},{value})";
				case DatabaseConstraintOperator.NotContains:
					return $"not(contains({attr.Name},{value}))";
				case DatabaseConstraintOperator.LessThan:
					return $"{attr.Name}<{value}";
				case DatabaseConstraintOperator.LessThanOrEquals:
					return $"{attr.Name}<={value}";
				case DatabaseConstraintOperator.GreaterThan:
					return $"{attr.Name}>{value}";
				case DatabaseConstraintOperator.GreaterThanOrEquals:
					return $"{attr.Name}>={value}";
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private static string QuoteForXPath(string value)
		{
			// Doubles embedded single quotes, so O'Neil becomes 'O''Neil'.
			return "'" + value.Replace("'", "''") + "'";
		}
	}
}
