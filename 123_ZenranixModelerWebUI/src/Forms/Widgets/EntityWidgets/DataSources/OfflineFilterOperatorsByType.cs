/*
 * Maps each attribute type class to the filter operators allowed on it in offline data sources.
 * The map is filled once by the static constructor and read through GetOperatorsFor.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Offline;
using Zenranix.Modeler.WebUI.Util;
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
	internal static class OfflineFilterOperatorsByType
	{
		/// <summary>
		/// Constructed with false, so a type holds each operator at most once, even if Register is
		/// called twice with the same pair.
		/// </summary>
		private static readonly MultiDictionary<Type, OfflineFilterOperator> operatorsPerType = new MultiDictionary<Type, OfflineFilterOperator>(false);

		static OfflineFilterOperatorsByType()
		{
			Register(typeof (AutoNumberAttributeType), OfflineFilterOperator.Equals);
			Register(typeof (BooleanAttributeType), OfflineFilterOperator.Equals);
			Register(typeof (CurrencyAttributeType), OfflineFilterOperator.Equals);
			Register(typeof (DateTimeAttributeType), OfflineFilterOperator.Equals);
			Register(typeof (DecimalAttributeType), OfflineFilterOperator.Equals);
			Register(typeof (EnumerationAttributeType), OfflineFilterOperator.Equals);
			Register(typeof(FloatAttributeType), OfflineFilterOperator.Equals);
			Register(typeof (IntegerAttributeType), OfflineFilterOperator.Equals);
			Register(typeof(LongAttributeType), OfflineFilterOperator.Equals);
			Register(typeof (NumericAttributeTypeBase), OfflineFilterOperator.Equals);
			Register(typeof (StringAttributeType), OfflineFilterOperator.Equals, OfflineFilterOperator.Contains);
		}

		private static void Register(Type type, params OfflineFilterOperator[] operators)
		{
			Array.ForEach(operators, filterOperator => operatorsPerType.Add(type, filterOperator));
		}

		/// <summary>
		/// The lookup uses the exact runtime type, so a subclass gets no operators from a
		/// registered base type. A string attribute yields Equals and Contains; the other
		/// registered types yield only Equals.
		/// </summary>
		public static IEnumerable<OfflineFilterOperator> GetOperatorsFor(IAttributeType attributeType)
		{
			return operatorsPerType[attributeType.GetType()];
		}
	}
}
