using System.Runtime.Serialization;
using Zenranix.Common;
using Newtonsoft.Json;

namespace Zenranix.Modeler.DataHub.Dependencies
{
	// ReSharper disable InconsistentNaming
	public enum ServiceType
	{
		/// <summary>
		/// EnumMember values are the JSON strings; Kafka has none, so it serialises by name.
		/// </summary>
		[EnumMember(Value = "OData 3.0")]
		OData3,
		[EnumMember(Value = "OData 4.0")]
		OData4,

		// Kafka
		Kafka,

		/// <summary>
		/// OData2 is last so existing numeric values of earlier members stay unchanged.
		/// </summary>
		[EnumMember(Value = "OData 2.0")]
		OData2
	}
	// ReSharper restore InconsistentNaming

	// ReSharper disable InconsistentNaming
	public enum PublishedItemType
	{
		[EnumMember(Value = "entity")]
		Entity
	}
	// ReSharper restore InconsistentNaming

	public enum SecurityType
	{
		/// <summary>
		/// Values serialise by name since none carry EnumMember text.
		/// </summary>
		None,
		// ReSharper disable once InconsistentNaming
		Basic,
		// ReSharper disable once InconsistentNaming
		Session,
		Custom
	}
}
