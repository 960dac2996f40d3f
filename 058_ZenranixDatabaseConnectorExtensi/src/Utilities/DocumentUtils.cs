/*
 * Small helpers for deriving a module name from a document name and choosing the database document
 * icon resource.
 */
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Model.Texts;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.DatabaseConnector.Extension.Utilities;

public static class DocumentUtils
{
    /// <summary>
    /// The module name is the text before the first dot, so "MyModule.MyDoc" gives "MyModule"; a
    /// name without a dot is returned whole.
    /// </summary>
    public static string GetModuleName(string aDocumentName)
    {
        return aDocumentName.Split('.')[0];
    }

    /// <summary>
    /// Returns an embedded resource name, picking the light icon unless the dark theme is active.
    /// </summary>
    public static string GetDatabaseDocumentIcon(bool isDarkTheme)
    {
        return !isDarkTheme
            ? "Zenranix.DatabaseConnector.Extension.Resources.DatabaseDocumentIconLight.png"
            : "Zenranix.DatabaseConnector.Extension.Resources.DatabaseDocumentIconDark.png";
    }

	public static void DisableExtensionBasedOnFeatureFlag(ExtensionBase aExtension, IExtensionFeaturesService aExtensionFeaturesService) 
	{
		return;
	}
}
