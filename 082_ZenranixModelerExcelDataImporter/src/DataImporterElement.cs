/*
 * An element of a sheet's element tree that also records the original values taken from the JSON
 * elements it is initialised from. Its display name is its local name, and a path is offered only
 * for JSON content. Legacy node creation wraps it in a LegacyMappingSourceElementNode, passing the
 * import flag through.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
    [ModelClass("ExcelDataImporter", "DataImporterElement", SdkName = "ExcelDataImporter$DataImporterElement")]
    public sealed class DataImporterElement : Element, IMappingSourceElement
    {
        private readonly UndoAwareList<string> originalValues;
        public DataImporterElement(IDocumentObject container) : base(container)
        {
            this.originalValues = new UndoAwareList<string>(this);
        }

        /// <summary>
        /// Only element type Array counts, as IMappingSourceElement asks.
        /// </summary>
        public bool IsArray => ElementType == ElementType.Array;

        public override string DisplayName
        {
            get
            {
                return LocalName;
            }
        }
        public override LegacyElementNode LegacyCreateElementNode(bool isImport)
        {
            return new LegacyMappingSourceElementNode(this, isImport);
        }

        public override IElementPath? GetPath(ContentType contentType)
        {
            // Any other content type gets no path at all, so callers must handle a null result.
            if (contentType != ContentType.Json)
            {
                return null;
            }

            return Path;
        }

        /// <summary>
        /// This hides the base Initialize rather than overriding it, so it runs only when called
        /// through a DataImporterElement reference. Each call runs the base copy and then appends
        /// one original value, so calling it twice leaves two entries.
        /// </summary>
        public new void Initialize(JsonElement otherElement)
        {
            base.Initialize(otherElement);
            OriginalValues.Add(otherElement.OriginalValue);
        }

        [ModelProperty("OriginalValues", RetentionType.Unspecified, SdkName = "originalValues")]
        public IList<string> OriginalValues
        {
            get
            {
                return this.originalValues;
            }
        }
    }
}
