using System.Collections.Generic;
using System.Text.Json;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults
{
	/// <summary>
	/// Base interface for all text-based JSON serializable entities.
	/// This interface is used to differentiate it from binary-based JSON serializable entities.
	/// </summary>
	/// <remarks>
	/// Entities that implement this interface may contain any newly added properties,
	/// which will be included in the serialized JSON output.
	/// </remarks>
	public interface ITextJsonSerializationBase
	{
		/// <summary>
		/// Gets the additional properties associated with the entity in its text-based JSON serialized form.
		/// </summary>
		IDictionary<string, JsonElement> AdditionalProperties { get; }
	}
}
