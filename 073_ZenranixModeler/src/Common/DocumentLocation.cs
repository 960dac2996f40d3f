/*
 * Points at an element inside a document. Both the element and its document are resolved lazily,
 * on first access. It builds the module, document and element texts shown for a problem, and GoTo
 * opens the document's editor with focus on the element.
 */
using System;
using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common {
    public class DocumentLocation : ILocation {
        readonly Lazy<IDocumentObject> selectableElement;
        readonly Lazy<IDocument> document;

        /// <summary>
        /// The document is looked up on first access. It falls back to the object itself when
        /// GetDocument returns null and the object is an IDocument, so a document can serve as its
        /// own location.
        /// </summary>
        public DocumentLocation(IDocumentObject obj, string locationDetails = "")
            : this(new Lazy<IDocumentObject>(() => obj), new Lazy<IDocument>(() => obj.GetDocument() ?? (obj as IDocument)), locationDetails, obj) {
        }

        public DocumentLocation(Lazy<IDocumentObject> element, Lazy<IDocument> document, string locationDetails, IDocumentObject originalElement) {
            selectableElement = element;
            this.document = document;
            LocationDetails = locationDetails;
            // OriginalObject is stored as passed and is not read through the lazy element, so it
            // can differ from Object when a caller supplies a different element factory.
            OriginalObject = originalElement;
        }

        public IDocument Document => document.Value;
        public IDocumentObject Object => selectableElement.Value;
        public IDocumentObject OriginalObject { get; }
        public string LocationDetails { get; }

        public override string ToString() => Description.TypeAndName(Object, false, true);

        public void GoTo() {
            // FocusInfo is only passed to ensure that we select the correct element. If Object == document this is irrelevant.
            DocumentUtil.Edit(Document, new FocusInfo(Object, true), false);
        }

        public string GetModuleText() {
            var module = GetModule();
            // Returns "-" when the document has no module.
            return module != null ? module.Name : "-";
        }

        [CanBeNull]
        public IModule GetModule() => Document.GetModule();

        public string GetDocumentText() {
            var sb = new StringBuilder(Description.Type(Document, false));

            if (Document is NamedDocument namedDocument)
                sb.Append(" '").Append(namedDocument.Name).Append("'");

            return sb.ToString();
        }

        /// <summary>
        /// Example: details "Property 'Caption'" on an element that is not the document gives
        /// "Property 'Caption' of " followed by the element's type and name. Without details, only
        /// the type and name is shown. When the element is the document and there are no details,
        /// the result is "-".
        /// </summary>
        public string GetElementText() {
            var sb = new StringBuilder();

            if (LocationDetails != "")
                sb.Append(LocationDetails);
            if (Object != Document) {
                if (sb.Length > 0)
                    sb.Append(" of ").Append(Description.TypeAndName(Object, true, true));
                else
                    sb.Append(Description.TypeAndName(Object, false, true));
            }

            if (sb.Length == 0)
                sb.Append("-");

            return sb.ToString();
        }

        /// <summary>
        /// False when the element has no module.
        /// </summary>
        public bool FromAppStore => Object.GetModule()?.FromAppStore ?? false;
    }
}
