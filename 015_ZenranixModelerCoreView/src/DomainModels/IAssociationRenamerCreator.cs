/*
 * Contract producing association renamers for an entity that has not been renamed.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    public interface IAssociationRenamerCreator
    {
        IEnumerable<AssociationRenamer> CreateAssociationRenamers(IEntity unrenamedEntity);
    }
}
