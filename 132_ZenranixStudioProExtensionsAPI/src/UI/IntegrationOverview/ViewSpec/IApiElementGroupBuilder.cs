using System;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec
{
	/// <summary>
	/// Represents a builder for creating API element groups.
	/// </summary>
	public interface IApiElementGroupBuilder
	{
		/// <summary>
		/// Sets the icon for the API element group.
		/// </summary>
		/// <param name="builder">The builder action to configure the icon.</param>
		/// <returns>The same <see cref="IApiElementGroupBuilder"/> instance.</returns>
		IApiElementGroupBuilder WithIcon(Action<IIconBuilder> builder);

		/// <summary>
		/// Sets the title for the API element group.
		/// </summary>
		/// <param name="title">The title of the API element group.</param>
		/// <returns>The same <see cref="IApiElementGroupBuilder"/> instance.</returns>
		IApiElementGroupBuilder WithTitle(string title);

		/// <summary>
		/// Adds an element to the API element group.
		/// </summary>
		/// <param name="builder">The builder action to configure the element.</param>
		/// <returns>The same <see cref="IApiElementGroupBuilder"/> instance.</returns>
		IApiElementGroupBuilder AddElement(Action<IApiElementBuilder> builder);

		/// <summary>
		/// Builds the API element group.
		/// </summary>
		/// <returns>The built API element group.</returns>
		IApiElementGroup Build();
	}
}
