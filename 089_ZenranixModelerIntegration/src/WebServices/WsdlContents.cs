/*
 * Stores the location and raw text of one WSDL document as a model object owned by a
 * WsdlDescription. Both properties are model properties with Online retention. The constructor
 * that takes only the container sets both to empty strings.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.WebServices
{
    [ModelClass("WebServices", "WsdlContents")]
    public class WsdlContents : Zenranix.Modeler.Common.DocumentObject<WsdlDescription>
    {
        public WsdlContents(WsdlDescription container, string location, string contents)
            : base(container)
        {
            Location = location;
            Contents = contents;
        }

        [Zenranix.Common.UsedImplicitly]
        private WsdlContents(WsdlDescription container)
            : this(container, "", "")
        {
        }

        [ModelProperty("Location", RetentionType.Online)]
        public string Location { get; set; }

        [ModelProperty("Contents", RetentionType.Online)]
        public string Contents { get; private set; }
    }
}
