using System;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview
{
	/// <summary>
	/// Represents a builder for creating HTML list items.
	/// </summary>
	public interface IHtmlListItemBuilder
	{
		/// <summary>
		/// Sets the content of the HTML list item.
		/// </summary>
		/// <param name="content">The content of the list item.</param>
		/// <returns>The same <see cref="IHtmlListItemBuilder"/> instance.</returns>
		IHtmlListItemBuilder WithContent(string content);

		/// <summary>
		/// Sets the title of the HTML list item.
		/// </summary>
		/// <param name="title">The title of the list item.</param>
		/// <returns>The same <see cref="IHtmlListItemBuilder"/> instance.</returns>
		IHtmlListItemBuilder WithTitle(string title);

		/// <summary>
		/// Adds a sub-list to the HTML list item using the specified builder action.
		/// </summary>
		/// <param name="builder">The builder action to configure the sub-list.</param>
		/// <returns>The same <see cref="IHtmlListItemBuilder"/> instance.</returns>
		IHtmlListItemBuilder WithSubList(Action<IHtmlListBuilder> builder);
	}
}
