/*
 * Origin of an extension: IDE, inside a protected module, or a project folder.
 */
namespace Zenranix.Modeler.Extensibility
{
    public enum ExtensionLifecycle
    {
        IdeLevel,
        AppLevelProtectedModule,
        AppLevelFolder
    }
}
