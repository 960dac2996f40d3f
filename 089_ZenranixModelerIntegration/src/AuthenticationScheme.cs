/*
 * Abstract base for every REST authentication model object. It fixes the shared model-class
 * registration and the help page that all schemes link to.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Rest", "AuthenticationScheme", SdkName = "Rest$AuthenticationScheme")]
    public abstract class AuthenticationScheme : DocumentObject<IDocumentObject>
    {
        protected AuthenticationScheme(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "consumed-rest-service";
        }
    }
}
