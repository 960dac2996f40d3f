/*
 * Points a problem at an element of a model document and turns that place into display text. The
 * element and its document are held as Lazy values, so they are resolved on first use, while
 * OriginalObject keeps the object given at construction. The text methods combine optional
 * location details, the element and the document, and put "-" where nothing applies. GoTo opens
 * the document focused on the element.
 */
using System;
using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.Problems
{
    public class DocumentLocation : ILocation
    {
        private readonly Lazy<IDocumentObject> selectableElement;
        private readonly Lazy<IDocument> document;

        /// <summary>
        /// The document is the object's own document, or the object itself when that lookup gives
        /// null and the object is a document.
        /// </summary>
        public DocumentLocation(IDocumentObject obj, string locationDetails)
            : this(new Lazy<IDocumentObject>(() => obj), new Lazy<IDocument>(() => obj.GetDocument() ?? (obj as IDocument)), locationDetails, obj)
        {
        }

        public DocumentLocation(Lazy<IDocumentObject> element, Lazy<IDocument> document, string locationDetails, IDocumentObject originalElement)
        {
            selectableElement = element;
            this.document = document;
            LocationDetails = locationDetails;
            OriginalObject = originalElement;
        }

        public IDocument Document => document.Value;
        public IDocumentObject Object => selectableElement.Value;
        public IDocumentObject OriginalObject { get; }
        public string LocationDetails { get; }

        public override string ToString()
        {
            return Description.TypeAndName(Object);
        }

        public void GoTo()
        {
            #pragma warning disable CS0618
            Document.Edit(new FocusInfo(Object, true, false));
            #pragma warning restore CS0618
        }

        public string GetModuleText()
        {
            // Gives "-" when the document has no module.
            return GetModule()?.Name ?? "-";
        }

        [CanBeNull]
        public IModule GetModule()
        {
            return Document.GetModule();
        }  

        public string GetDocumentText()
        {
            var text = new StringBuilder(Description.Type(Document));
            if (Document is NamedDocument namedDoc)
            {
                text.Append(" '").Append(namedDoc.Name).Append("'");
            }

            return text.ToString();
        }

        /// <summary>
        /// Details "Property 'Name'" on an element other than the document give "Property 'Name' of
        /// " plus the element's type and name with the extra flag set. Without details the result
        /// is just the element's type and name. An element that is the document itself, with no
        /// details, gives "-".
        /// </summary>
        public string GetElementText()
        {
            var text = new StringBuilder();

            if (LocationDetails != "")
            {
                text.Append(LocationDetails);
            }

            // ReferenceEquals is used, so only the very same instance as the document is left out
            // of the text.
            if (!ReferenceEquals(Object, Document))
            {
                if (text.Length > 0)
                {
                    text.Append(" of ").Append(Description.TypeAndName(Object, true));
                }
                else
                {
                    text.Append(Description.TypeAndName(Object));
                }   
            }

            if (text.Length == 0)
            {
                text.Append("-");
            }
            return text.ToString();
        }

        /// <summary>
        /// False when the element has no module.
        /// </summary>
        public bool FromAppStore => Object.GetModule()?.FromAppStore ?? false;
    }
}
