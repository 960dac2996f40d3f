using System;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults
{
	/// <summary>
	/// Represents an API returned from GetApiVersions endpoint. 
	/// </summary>	
	public interface IApi : ITextJsonSerializationBase
	{
		/// <summary>
		/// The id of an api version.
		/// </summary>
		string Id { get; }
		/// <summary>
		/// The name of an api.
		/// </summary>
		string Name { get; }
		/// <summary>
		/// The type of an api. Supported values: "Consumed REST service", "Published REST service".
		/// </summary>		
		string Type { get; }
		/// <summary>
		/// Description of an api.
		/// </summary>
		string Description { get; }
		/// <summary>
		/// Icon of an api. 
		/// </summary>		
		Uri Icon { get; }
		/// <summary>
		/// Optional. Represents an environment where api is located. Supported values: "Cloud", "tpd".
		/// </summary>
		/// <remarks>If not set, the default value passed in the call to service is used.</remarks>
		string Environment { get; }
		/// <summary>
		/// Optional. Describes validation status of an api. Supported values: "Validated", "Non validated".
		/// </summary>
		/// <remarks>If not set, the default value is used ("Non validated").</remarks>
		bool Validated { get; }
		/// <summary>
		/// Optional. The version of an api.
		/// <remarks>If not set, DateTimeOffset.Now value is used.</remarks>
		/// </summary>
		string Version { get; }
	}
}
