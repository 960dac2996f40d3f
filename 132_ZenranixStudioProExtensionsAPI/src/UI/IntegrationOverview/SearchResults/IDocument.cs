namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults
{
	/// <summary>
	/// Represents a document returned from LoadApi endpoint.
	/// </summary>
	public interface IDocument : ITextJsonSerializationBase
	{
		/// <summary>
		/// Specification or documentation contents.
		/// </summary>
		public string Contents { get; }
	}
}
