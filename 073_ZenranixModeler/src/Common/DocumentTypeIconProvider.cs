/*
 * Builds icon lookup tables keyed by document class when the provider is constructed, from the
 * registry's list of document types. Only types that implement IDocumentTypeView contribute, and
 * each adds both its Eto icon and its System.Drawing icon.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    [Service]
    class DocumentTypeIconProvider : TypeIconProvider
    {
        protected override Dictionary<Type, Image> IconMapping { get; } = new Dictionary<Type, Image>();

        protected override Dictionary<Type, System.Drawing.Image> LegacyIconMapping { get; } =
            new Dictionary<Type, System.Drawing.Image>();

        public DocumentTypeIconProvider(IDocumentTypeRegistry documentTypeRegistry)
        {
            foreach (var documentType in documentTypeRegistry.AllDocumentTypes)
            {
                if (documentType is IDocumentTypeView documentTypeView)
                {
                    // Dictionary.Add throws if two view-capable document types report the same
                    // Type.
                    IconMapping.Add(documentType.Type, documentTypeView.EtoIcon);
                    LegacyIconMapping.Add(documentType.Type, documentTypeView.Icon);
                }
            }
        }
    }
}
