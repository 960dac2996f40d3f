/*
 * Contract that takes an entity, a bool-returning function and the associations renamed by hand,
 * and returns a bool.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    public interface IAssociationRenameManager
    {
        bool Do(IEntity element, Func<bool> func, IEnumerable<AssociationIdentifier> manuallyRenamedAssociations);
    }
}
