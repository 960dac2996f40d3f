namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec
{
	/// <summary>
	/// Represents a builder for creating capabilities.
	/// </summary>
	public interface ICapabilityBuilder
	{
		/// <summary>
		/// Sets the name of the capability.
		/// </summary>
		/// <param name="name">The name of the capability.</param>
		/// <returns>The same <see cref="ICapabilityBuilder"/> instance.</returns>
		ICapabilityBuilder WithName(string name);

		/// <summary>
		/// Sets the tooltip of the capability.
		/// </summary>
		/// <param name="tooltip">The tooltip of the capability.</param>
		/// <returns>The same <see cref="ICapabilityBuilder"/> instance.</returns>
		ICapabilityBuilder WithTooltip(string tooltip);

		/// <summary>
		/// Sets the active state of the capability.
		/// </summary>
		/// <param name="active">The active state of the capability.</param>
		/// <returns>The same <see cref="ICapabilityBuilder"/> instance.</returns>
		ICapabilityBuilder WithActive(bool active);
	}
}
