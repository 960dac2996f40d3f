/*
 * Describes an extension loaded from a folder, with the directory used as its source name. It
 * counts as a development extension only in the AppLevelFolder lifecycle, and as project-specific
 * in every lifecycle except IdeLevel.
 */
namespace Zenranix.Modeler.Extensibility.ExtensionDescriptions
{
    public class FolderExtensionDescription : ExtensionDescription
    {
        // Description for 'old style' local extensions that are loaded from a user-selected folder
        public FolderExtensionDescription(string identifierKey,
            string extensionName,
            string directory,
            string version,
            ExtensionLifecycle extensionLifecycle)
            : base(identifierKey, extensionName, directory, version, extensionLifecycle)
        {
        }

        public override bool IsDevExtension()
        {
            return ExtensionLifecycle == ExtensionLifecycle.AppLevelFolder;
        }

        public override bool IsProjectSpecific()
        {
            return ExtensionLifecycle != ExtensionLifecycle.IdeLevel;
        }
    }
}
