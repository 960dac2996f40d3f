using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.SearchResults;
using Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Services
{
	/// <summary>
	/// Provides access to Zenranix Studio Pro Integration Overview.
	/// Works both in Integration Overview's search mode and details mode.
	/// </summary>
	public interface IIntegrationOverviewService
	{
		/// <summary>
		/// Creates an api builder.
		/// </summary>
		/// <returns>Returns an instance of <see cref="IApiBuilder"/>.</returns>
		IApiBuilder CreateApiBuilder();
		/// <summary>
		/// Creates an api element group builder.
		/// </summary>
		/// <returns>Returns an instance of <see cref="IApiElementGroupBuilder"/>.</returns>
		IApiElementGroupBuilder CreateApiElementGroupBuilder();
		/// <summary>
		/// Creates an html list builder.
		/// </summary>
		/// <returns>Returns an instance of <see cref="IHtmlListBuilder"/>.</returns>
		IHtmlListBuilder CreateHtmlListBuilder();
		/// <summary>
		/// Gets the full URL of a specified file within an API visualization.
		/// </summary>
		/// <param name="apiVisualizerId">The unique identifier of the Swagger Visualizer web site.</param>
		/// <param name="fileName">The name of the file.</param>
		/// <returns>The full URL of the specified file.</returns>
		string FullUrl(string apiVisualizerId, string fileName);
	}
}
