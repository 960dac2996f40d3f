namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults
{
	/// <summary>
	/// Represents details of an api returned from AddApiSearchResult endpoint.
	/// </summary>
	public interface IApiSearchResultDetails : ITextJsonSerializationBase
	{
		/// <summary>
		/// Source identifier containing of Directory identifier as SourceName and ApiId.
		/// </summary>
		(string SourceName, string ApiId) SourceIdentifier { get; }
	}
}
