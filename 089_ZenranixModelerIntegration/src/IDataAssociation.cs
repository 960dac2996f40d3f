/*
 * Model interface for an association exposed in published data: its identifier, the resolved
 * association and its exposed name. CreateExposedName optionally takes names already in use.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Integration", "DataAssociation")]
    public interface IDataAssociation : IDataEntityBase, IHasPublicDocumentation
    {
        AssociationIdentifier AssociationId { get; set; }
        IAssociation Association { get; }
        string ExposedAssociationName { get; set; }
        string CreateExposedName(IEnumerable<string> knownOtherNames = null);
    }
}
