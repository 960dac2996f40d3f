using System;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec
{
	/// <summary>
	/// Represents a builder for constructing API elements.
	/// </summary>
	public interface IApiElementBuilder
	{
		/// <summary>
		/// Sets the ID of the API element.
		/// </summary>
		/// <param name="id">The ID of the API element.</param>
		/// <returns>The same <see cref="IApiElementBuilder"/> instance.</returns>
		IApiElementBuilder WithId(string id);

		/// <summary>
		/// Sets the context of the API element.
		/// </summary>
		/// <param name="context">The context of the API element.</param>
		/// <returns>The same <see cref="IApiElementBuilder"/> instance.</returns>
		IApiElementBuilder WithContext(string context);

		/// <summary>
		/// Sets the drag data of the API element. If it's set the element can be dragged onto the app.
		/// </summary>
		/// <param name="dragData">The drag data of the API element.</param>
		/// <returns>The same <see cref="IApiElementBuilder"/> instance.</returns>
		IApiElementBuilder WithDragData(string dragData);

		/// <summary>
		/// Sets the main icon of the API element.
		/// </summary>
		/// <param name="builder">The builder action to configure the icon.</param>
		/// <returns>The same <see cref="IApiElementBuilder"/> instance.</returns>
		IApiElementBuilder WithMainIcon(Action<IIconBuilder> builder);

		/// <summary>
		/// Sets the title of the API element.
		/// </summary>
		/// <param name="title">The title of the API element.</param>
		/// <returns>The same <see cref="IApiElementBuilder"/> instance.</returns>
		IApiElementBuilder WithTitle(string title);

		/// <summary>
		/// Sets the summary of the API element.
		/// </summary>
		/// <param name="summary">The summary of the API element.</param>
		/// <returns>The same <see cref="IApiElementBuilder"/> instance.</returns>
		IApiElementBuilder WithSummary(string summary);

		/// <summary>
		/// Adds a detail icon to the API element.
		/// </summary>
		/// <param name="builder">The builder action to configure the icon.</param>
		/// <returns>The same <see cref="IApiElementBuilder"/> instance.</returns>
		IApiElementBuilder AddDetailIcon(Action<IIconBuilder> builder);

		/// <summary>
		/// Sets whether the API element is used in the app.
		/// </summary>
		/// <param name="usedInApp">Whether the API element is used in the app.</param>
		/// <param name="tooltip">The tooltip to display for the API element if it's used.</param>
		/// <returns>The same <see cref="IApiElementBuilder"/> instance.</returns>
		IApiElementBuilder WithUsedInApp(bool usedInApp, string tooltip);

		/// <summary>
		/// Adds a capability to the API element.
		/// </summary>
		/// <param name="builder">The builder action to configure the capability.</param>
		/// <returns>The same <see cref="IApiElementBuilder"/> instance.</returns>
		IApiElementBuilder AddCapability(Action<ICapabilityBuilder> builder);

		/// <summary>
		/// Sets the details of the API element.
		/// </summary>
		/// <param name="markdown">The markdown details of the API element.</param>
		/// <returns>The same <see cref="IApiElementBuilder"/> instance.</returns>
		IApiElementBuilder WithDetails(string markdown);

		/// <summary>
		/// Adds a problem to the API element.
		/// </summary>
		/// <param name="problem">The problem to add.</param>
		/// <returns>The same <see cref="IApiElementBuilder"/> instance.</returns>
		IApiElementBuilder AddProblem(string problem);
	}
}
