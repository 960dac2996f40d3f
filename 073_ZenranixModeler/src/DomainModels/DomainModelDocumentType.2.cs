/*
 * Declares the service-registered document type for DomainModel, named "Domain model".
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [Service]
    class DomainModelDocumentType : DocumentTypeNoView<DomainModel>
    {
        public override string Name { get { return "Domain model"; } }
    }
}
