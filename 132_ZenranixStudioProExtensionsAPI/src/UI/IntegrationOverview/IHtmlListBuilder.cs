using System;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview
{
	/// <summary>
	/// Represents a builder for creating HTML lists.
	/// </summary>
	public interface IHtmlListBuilder
	{
		/// <summary>
		/// Adds an item to the HTML list using the specified builder action.
		/// </summary>
		/// <param name="builder">The builder action to configure the list item.</param>
		/// <returns>The same <see cref="IHtmlListBuilder"/> instance.</returns>
		IHtmlListBuilder AddItem(Action<IHtmlListItemBuilder> builder);

		/// <summary>
		/// Builds the HTML list.
		/// </summary>
		/// <returns>The built HTML list as a string.</returns>
		string Build();
	}
}
