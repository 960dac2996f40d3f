/*
 * One-time project conversion that walks every AbstractAssociation storage object in the project
 * and passes each one to the inherited FixIDs, making no other change.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration
{
    public class ConvertAbstractAssociationCapabilities : OneTimeConversionBase
    {
        public override string Name => "ConvertAssociationBaseForCapabilities";

        public override void Convert(IProject project)
        {
            foreach (var abstractAssociation in project.GetAllStorageObjects<AbstractAssociation>())
            {
                FixIDs(abstractAssociation);
            }
        }
    }
}
