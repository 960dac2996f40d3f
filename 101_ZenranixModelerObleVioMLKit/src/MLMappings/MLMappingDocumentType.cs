/*
 * Registers ML model mapping documents as a named document type with the display name "ML model
 * mapping". It builds each document's identifier from the owning module's identifier and the
 * document name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.MLKit.Files;

namespace Zenranix.Modeler.ObleVio.MLKit.MLMappings
{
    [Service]
    public class MLMappingDocumentType : NamedDocumentType<MLMappingDocument>, IMLMappingDocumentType
    {
        public override LocalizableString Name => "ML model mapping";

        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new MLMappingIdentifier(module.Identifier, name);
        }
    }
}
