/*
 * Stores one WSDL document inside a WSDL description as a model object. It pairs the document's
 * location with its text contents, and both are kept when the object is copied.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.WebServices {
    [ModelClass("WebServices", "WsdlContents")]
    public class WsdlEntry : DocumentObject<WsdlDescription> {
        public WsdlEntry(WsdlDescription container, string location, string contents) : base(container) {
            Location = location;
            Contents = contents;
        }

        [UsedImplicitly] // UsedImplicitly because it's used by the xml serialization
        private WsdlEntry(WsdlDescription container) : this(container, "", "") { }

        [ModelProperty("Location", RetentionType.RetainOnCopy)]
        public string Location { get; set; }

        /// <summary>
        /// Only this class can assign Contents, so after construction the text can change only from
        /// inside the class, while Location stays publicly writable.
        /// </summary>
        [ModelProperty("Contents", RetentionType.RetainOnCopy)]
        public string Contents { get; private set; }
    }
}
