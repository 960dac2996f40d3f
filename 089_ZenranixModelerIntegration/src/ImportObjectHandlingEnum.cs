/*
 * Model enum for how an import mapping obtains an object: create one, search for one, or call a
 * microflow.
 */
using System.ComponentModel;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelEnum("ImportMappings", "ObjectHandlingEnum")]
    public enum ImportObjectHandlingEnum
    {
        [Description("Create an object")]
        Create,

        [Description("Search for an object")]
        Find,

        [Description("Call a microflow")]
        Custom
    }
}
