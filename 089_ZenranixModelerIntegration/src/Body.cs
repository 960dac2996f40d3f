/*
 * Abstract base for request bodies, owned by a REST operation method and sharing one help page.
 * IndependentProperties is set on its model-class registration.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Rest", "Body", SdkName = "Rest$Body", IndependentProperties = true)]
    public abstract class Body : DocumentObject<RestOperationMethod>
    {
        protected Body(RestOperationMethod container ) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "consumed-rest-service";
        }
    }
}
