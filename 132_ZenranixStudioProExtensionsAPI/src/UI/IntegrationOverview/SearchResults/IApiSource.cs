using System.Threading.Tasks;
using Zenranix.StudioPro.ExtensionsAPI.Model.IntegrationOverview;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults
{
	/// <summary>
	/// Represents a source from where consuming app can find an api.
	/// </summary>
	/// <remarks>
	/// This is where the extension needs to support navigation.
	/// When selected user can get detailed information about an api or find its usages in the current app.
	/// </remarks>	
	public interface IApiSource
	{
		/// <summary>
		/// Loads information about an api under a selected api version.
		/// </summary>
		/// <param name="apiIdentifier">
		/// An identifier that can be used by extension to load an api and its details.
		/// It will be an Id of an api selected by user from the list returned by GetApiVersions endpoint (such as IApi.Id).
		/// </param>
		/// <returns>API response model with results for an api under selected version.</returns>
		Task<ILoadApiResult> LoadApi(string apiIdentifier);

		/// <summary>
		/// Creates a source API.
		/// </summary>
		/// <param name="containerProxy">The container proxy.</param>
		/// <param name="apiProxy">The API proxy.</param>
		/// <returns>The source API.</returns>
		ISourceApi CreateSourceApi(Model.Projects.IDocument containerProxy, IApi apiProxy);
	}
}
