/*
 * Contract that splits renamers, given the existing names, into an order that succeeds and the
 * renamers that fail.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    public interface IAssociationRenamersSorter
    {
        (IEnumerable<AssociationRenamer> successfullOrder, IEnumerable<AssociationRenamer> failedRenamer) Sort(IEnumerable<AssociationRenamer> renamers, IEnumerable<string> existingNames);
    }
}
