#pragma warning disable 1591

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Integration
{
    /// <summary>
    /// What happens with an object when the main handling does not apply.
    /// </summary>
    public enum ObjectHandlingBackupEnum
    {
        Create,
        Ignore,
        Error
    }
}
