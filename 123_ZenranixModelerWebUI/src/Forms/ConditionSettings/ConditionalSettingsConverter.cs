/*
 * Converts conditional settings into a parsed boolean expression. A stored expression is returned
 * as is. Otherwise the referenced attribute is resolved, and each visible condition becomes a
 * clause on $context. The clauses are joined with " or " and then parsed against the attribute's
 * owning entity.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings
{
	static class ConditionalSettingsConverter
	{
		public static Expr ToExpression(IConditionalSettings conditionalSettings) {
			// A stored expression takes precedence over the per-value conditions, which are then
			// ignored.
			if (conditionalSettings.Expression != null)
				return conditionalSettings.Expression.Expr;

			IAttr attr = IdentifierUtil.Resolve(conditionalSettings.AttributeId, conditionalSettings);

			// An attribute that cannot be resolved yields null instead of an expression.
			if (attr == null)
				return null;

			string expression;
			// Only boolean and enumeration attributes can be converted; any other attribute type
			// throws.
			if (attr.Type is BooleanAttributeType)
				expression = ConvertBooleanCondition(conditionalSettings, attr);
			else if (attr.Type is EnumerationAttributeType)
				expression = ConvertEnumerationCondition(conditionalSettings, attr);
			else
				throw new ArgumentOutOfRangeException();

			return Parse(expression, attr.Container);
		}

		private static string ConvertBooleanCondition(IConditionsContainer conditionalSettings, INamedObject attribute) {
			string attributeVar = string.Format("$context/{0}", attribute.Name);
			// For example, visible conditions with values "true" and "false" on attribute Done
			// give "$context/Done or not($context/Done)".
			return conditionalSettings.Conditions.Where(x => x.EditableVisible)
				.Select(x => x.AttributeValue == "true" ? attributeVar : string.Format("not({0})", attributeVar))
				.Separated(" or ")
				.DefaultIfEmpty("false");
		}

		private static string ConvertEnumerationCondition(IConditionsContainer conditionalSettings, IAttr attribute) {
			var enumerationId = (attribute.Type as EnumerationAttributeType).EnumerationId;
			string attributeVar = string.Format("$context/{0}", attribute.Name);
			return conditionalSettings.Conditions.Where(x => x.EditableVisible)
				.Select(x => attributeVar + "=" + (x.AttributeValue == "(empty)" ? "empty" : string.Format("{0}.{1}", enumerationId.FullName, x.AttributeValue)))
				.Separated(" or ")
				.DefaultIfEmpty("false");
		}

		private static Expr Parse(string expression, IEntity context) {
			// This single variable named context is what every $context reference resolves to,
			// typed as the attribute's entity.
			Variable contextVar = new Variable(null, "context", DataType.Object(context), false);
			Variable[] objects = new Variable[] { contextVar };

			// Boolean is passed as the expected result type of the expression.
			MicroflowExpressionContext exprContext = new MicroflowExpressionContext(context, false, objects, new DataType[] { DataType.Boolean });
			MicroflowExpression expr = MicroflowExpression.FromString(expression);
			// PostProcess runs with the context after parsing and before Expr is read.
			expr.PostProcess(exprContext);

			return expr.Expr;
		}
	}
}
