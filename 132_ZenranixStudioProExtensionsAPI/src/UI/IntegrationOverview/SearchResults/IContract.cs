using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults
{
	/// <summary>
	/// Represents a contract returned from LoadApi endpoint.
	/// </summary>
	public interface IContract : ITextJsonSerializationBase
	{
		/// <summary>
		/// Documents to be filled out with API specification.
		/// </summary>
		ICollection<IDocument> Documents { get; }
		/// <summary>
		/// Specifies what API specification type is provided. Supported values: "OpenApiSpecification", "WsdlSpecification".
		/// </summary>
		string Type { get; }
		/// <summary>
		/// Optional. Specification version e.g.: 2.0 for OpenApi.
		/// </summary>
		string SpecificationVersion { get; }
	}
}
