using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Fallback used when an object is not found: create it, ignore it, or raise an error.
    /// </summary>
    [ModelEnum("ImportMappings", "ObjectHandlingBackupEnum")]
    public enum ImportObjectHandlingBackupEnum
    {
        //  If object does not exist, do this: (Create, Ignore, Error)
        Create,
        Ignore,
        Error
    }
}
