using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.XmlSchemas
{
    /// <summary>
    /// Representation of one xsd file contained in an XML schema. Can be accessed multiple times from the xml schema mapper.
    /// It is important that the XML Schema mapping is linked to the contents of the XSDs (to be more precise: to their parsed
    /// representation) and not to the file they were imported from: After all, we do not want to watch the local file system.
    /// </summary>
    [ModelClass("XmlSchemas", "XmlSchemaContents")]
    public class MxXmlSchemaContents : DocumentObject<IDocumentObject>
	{
		/// <summary>
		/// Location is the key the file was referenced by, an empty string for the main file.
		/// Contents is the full XSD text.
		/// </summary>
		public MxXmlSchemaContents(IDocumentObject container, string location, string contents) : base(container)
        {
            Location = location;
            Contents = contents;
		}

		[UsedImplicitly]
		private MxXmlSchemaContents(IDocumentObject container) : this(container, "","")
		{
		}

		[ModelProperty("Location", RetentionType.DbColumn)]
        public string Location { get; set; }

		[ModelProperty("Contents", RetentionType.DbColumn)]
        public string Contents { get; private set; }
	}
}
