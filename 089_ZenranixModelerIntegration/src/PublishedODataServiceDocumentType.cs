/*
 * Document type for published OData services that has no view of its own. Its display name is
 * "Published OData service". Identifiers for new documents pair the module's identifier with the
 * document name.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using MM = Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class PublishedODataServiceDocumentType : NamedDocumentTypeNoView<PublishedODataService>
    {
        public override string Name
        {
            get
            {
                return "Published OData service";
            }
        }

        public override Identifier CreateIdentifier(IModule module, String name)
        {
            return new PublishedODataServiceIdentifier(module.Identifier, name);
        }
    }

}
