/*
 * Declares generating an entity in a domain model from tensor mapping elements, returning the
 * entity together with any messages produced.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.ObleVio.MLKit.Utils
{
    public interface IMLKitEntityGenerator
    {
        (IEntity Entity, IList<string> Messages) GenerateAndMapEntity(IUndoManagerProvider provider, IDomainModel domainModel, in string entityName, IEnumerable<TensorMappingElement> mappingElements);
    }
}
