namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec
{
	/// <summary>
	/// Represents a builder for creating icons.
	/// </summary>
	public interface IIconBuilder
	{
		/// <summary>
		/// Sets the URL of the icon.
		/// </summary>
		/// <param name="url">The URL of the icon.</param>
		/// <returns>The same <see cref="IIconBuilder"/> instance.</returns>
		IIconBuilder WithUrl(string url);

		/// <summary>
		/// Sets the tooltip of the icon.
		/// </summary>
		/// <param name="tooltip">The tooltip of the icon.</param>
		/// <returns>The same <see cref="IIconBuilder"/> instance.</returns>
		IIconBuilder WithTooltip(string tooltip);
	}
}
