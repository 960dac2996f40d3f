/*
 * A jar location keyed by its file name, where two locations match only when both are this type
 * and their file names are equal.
 */
using Zenranix.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Settings.JarDeployment;

[ModelClass("Settings", "UserLibJarLocation", SdkName = "Settings$UserLibJarLocation")]
public sealed class UserLibJarLocation : JarLocationBase
{
    public override bool IsEqualTo(JarLocationBase exclusion)
    {
        // Null or any other JarLocationBase subtype gives false, even with the same file name.
        return exclusion is UserLibJarLocation userLibJarLocation && JarFileName == userLibJarLocation.JarFileName;
    }

    public UserLibJarLocation(JarDeploymentSettings container, string jarFileName)
        : base(container, jarFileName)
    {
    }

    /// <summary>
    /// Creates the location with an empty file name.
    /// </summary>
    [UsedImplicitly]
    private UserLibJarLocation(JarDeploymentSettings container)
        : this(container, "")
    {
    }
}
