using System;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec
{
	/// <summary>
	/// Represents a builder for creating API instances.
	/// </summary>
	public interface IApiBuilder
	{
		/// <summary>
		/// Sets the ID of the API.
		/// </summary>
		/// <param name="id">The ID of the API.</param>
		/// <returns>The same <see cref="IApiBuilder"/> instance.</returns>
		IApiBuilder WithId(string id);

		/// <summary>
		/// Sets the context of the API.
		/// </summary>
		/// <param name="context">The context of the API.</param>
		/// <returns>The same <see cref="IApiBuilder"/> instance.</returns>
		IApiBuilder WithContext(string context);

		/// <summary>
		/// Sets the main icon of the API.
		/// </summary>
		/// <param name="builder">The builder action to configure the icon.</param>
		/// <returns>The same <see cref="IApiBuilder"/> instance.</returns>
		IApiBuilder WithMainIcon(Action<IIconBuilder> builder);

		/// <summary>
		/// Sets the title of the API.
		/// </summary>
		/// <param name="title">The title of the API.</param>
		/// <returns>The same <see cref="IApiBuilder"/> instance.</returns>
		IApiBuilder WithTitle(string title);

		/// <summary>
		/// Sets the summary of the API.
		/// </summary>
		/// <param name="summary">The summary of the API.</param>
		/// <returns>The same <see cref="IApiBuilder"/> instance.</returns>
		IApiBuilder WithSummary(string summary);

		/// <summary>
		/// Adds a part to the subtitle of the API.
		/// </summary>
		/// <param name="subtitlePart">The subtitle part to add.</param>
		/// <returns>The same <see cref="IApiBuilder"/> instance.</returns>
		IApiBuilder AddSubtitlePart(string subtitlePart);

		/// <summary>
		/// Adds a detail icon to the API.
		/// </summary>
		/// <param name="builder">The builder action to configure the icon.</param>
		/// <returns>The same <see cref="IApiBuilder"/> instance.</returns>
		IApiBuilder AddDetailIcon(Action<IIconBuilder> builder);

		/// <summary>
		/// Sets the API as used in the app.
		/// </summary>
		/// <param name="identifierInApp">The identifier of the API in the app.</param>
		/// <param name="tooltip">The tooltip for the API usage.</param>
		/// <param name="updateAvailable"><see langword="true"/>, if the API usage in the app can be updated using this version of the API; otherwise <see langword="false"/>.</param>
		/// <returns>The same <see cref="IApiBuilder"/> instance.</returns>
		IApiBuilder WithUsedInApp(string identifierInApp, string tooltip, bool updateAvailable = false);

		/// <summary>
		/// Adds a right icon to the API card.
		/// </summary>
		/// <param name="builder">The builder action to configure the icon.</param>
		/// <returns>The same <see cref="IApiBuilder"/> instance.</returns>
		IApiBuilder AddRightIcon(Action<IIconBuilder> builder);

		/// <summary>
		/// Sets the details of the API.
		/// </summary>
		/// <param name="markdown">The details of the API in markdown format.</param>
		/// <returns>The same <see cref="IApiBuilder"/> instance.</returns>
		IApiBuilder WithDetails(string markdown);

		/// <summary>
		/// Adds a group to the API.
		/// </summary>
		/// <param name="builder">The builder action to configure the group.</param>
		/// <returns>The same <see cref="IApiBuilder"/> instance.</returns>
		IApiBuilder AddGroup(Action<IApiElementGroupBuilder> builder);

		/// <summary>
		/// Builds the API.
		/// </summary>
		/// <returns>The built API instance.</returns>
		IApi Build();
	}
}
