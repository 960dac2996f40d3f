using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults
{
	/// <summary>
	/// Represents a response returned from LoadApi endpoint.
	/// </summary>
	public interface ILoadApiResult : ITextJsonSerializationBase
	{
		/// <summary>
		/// Contracts that should be visualized in order specified in the collection.
		/// </summary>
		ICollection<IContract> Contracts { get; }
		/// <summary>
		/// API details of the selected api (including information like a name, detailed description, usages and problems).
		/// </summary>
		IApi Api { get; }
	}
}
