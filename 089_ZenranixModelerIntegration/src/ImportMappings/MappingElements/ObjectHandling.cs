/*
 * Two ModelEnum-registered choices for import mapping elements: ObjectHandlingEnum picks creating
 * an object, searching for one or calling a microflow, and ObjectHandlingBackupEnum offers Create,
 * Ignore or Error.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.ImportMappings.MappingElements
{
    [ModelEnum("ImportMappings", "ObjectHandlingBackupEnum")]
    public enum ObjectHandlingBackupEnum
    {
        Create,
        Ignore,
        Error
    }

    [ModelEnum("ImportMappings", "ObjectHandlingEnum")]
    public enum ObjectHandlingEnum
    {
        [System.ComponentModel.Description("Create an object")]
        Create,
        [System.ComponentModel.Description("Search for an object")]
        Find,
        [System.ComponentModel.Description("Call a microflow")]
        Custom
    }
}
