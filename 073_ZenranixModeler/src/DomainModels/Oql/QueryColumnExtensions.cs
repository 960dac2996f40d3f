/*
 * Helpers that sort a query column into an attribute column or a reference column, and derive its
 * default member name and association type.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Oql;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.DomainModels.Oql {
	public static class QueryColumnExtensions {
		[NotNull]
		public static string GetDefaultMemberName(this QueryColumn column, IEntity context) {
			// A non-attribute column with no alias gets the context entity's name, "_", and the
			// target entity's name. For example, context Order and target Customer give
			// "Order_Customer".
			return column.IsAttributeColumn()
				? column.Name
				: column.Alias ?? (context.Name + "_" + column.Type.EntityId.Name);
		}

		public static bool IsAttributeColumn(this QueryColumn column) {
			return column.AttributeType != null;
		}

		public static bool IsReference(this QueryColumn column) {
			return column.Type.IsObjectOrListOrIds;
		}

		public static AssociationType GetAssociationType(this QueryColumn column) {
			if (!column.IsReference())
				throw new ArgumentException("Column is not a reference column.", nameof(column));

			// Id and single-object types map to Reference. Every other reference type maps to
			// ReferenceSet.
			return column.Type.IsId || column.Type.IsObject ? AssociationType.Reference : AssociationType.ReferenceSet;
		}
	}
}
