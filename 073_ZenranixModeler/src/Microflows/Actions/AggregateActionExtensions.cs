/*
 * Helpers for the aggregate-list editor: they choose which attributes of the input list's entity
 * can be aggregated, suggest an output variable name, and say whether a function needs an
 * attribute.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows.Actions
{
	public static class AggregateActionExtensions
	{
		/// <summary>
		/// Lazy iterator: nothing runs until enumerated, and a null input, a non-list type or an
		/// unresolved entity yields an empty sequence. Only numeric attributes, inherited ones
		/// included, are returned.
		/// </summary>
		public static IEnumerable<AttributeIdentifier> GetAttributesValidForAggregateAction(IHasContext context, IVariable inputVariable)
		{
			if (inputVariable == null)
			{
				yield break;
			}
			var dataType = inputVariable.DataType;
			if (dataType.Kind != Zenranix.Modeler.Common.DataTypeKind.List)
			{
				yield break;
			}
			var entity = dataType.EntityId.Resolve<IEntity>(context);
			if (entity == null)
			{
				yield break;
			}
			foreach (IAttr attribute in entity.GetAttributes(includeInherited: true, includeSelf: true))
			{
				if (attribute.Type is NumericAttributeTypeBase)
				{
					yield return attribute.Identifier;
				}
			}
		}

		/// <summary>
		/// Example: Sum with attribute Price gives "SumPrice"; Count, or any function with no
		/// attribute, gives only the function name, such as "Count".
		/// </summary>
		public static string SuggestVariableName(AggregateFunctionEnum aggregateFunction, [CanBeNull] AttributeIdentifier attributeId)
		{
			string text = ((aggregateFunction == AggregateFunctionEnum.Count || attributeId == null) ? "" : attributeId.Name);
			return $"{aggregateFunction}{text}";
		}

		public static bool ShouldHaveAnAttributeDefined(AggregateFunctionEnum aggregateFunctionEnum)
		{
			return aggregateFunctionEnum != AggregateFunctionEnum.Count;
		}
	}
}
