namespace Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI;

/// <summary>
/// Service to disable extensions.
/// </summary>
public interface IExtensionFeaturesService
{
	/// <summary>
	/// Disables the given extension.
	/// </summary>
	void DisableExtension(ExtensionBase extension);
	
	/// <summary>
	/// Returns true when the given extension is disabled.
	/// </summary>
	bool IsDisabled(ExtensionBase extension);
}
