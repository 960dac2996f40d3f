/*
 * Abstract base for the value held by an AdditionalProperty; concrete value kinds derive from it
 * and take the owning property as their container.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DatabaseConnector
{
    [
        ModelClass("DatabaseConnector", "AdditionalPropertyValue", SdkName = "DatabaseConnector$AdditionalPropertyValue")
    ]
    public abstract class AdditionalPropertyValue : DocumentObject<AdditionalProperty>
    {
        protected AdditionalPropertyValue(AdditionalProperty container) : base(container)
        {
        }
    }
}
