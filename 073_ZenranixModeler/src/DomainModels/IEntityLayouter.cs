/*
 * Declares a layout service that positions a chosen set of entities within a domain model,
 * starting from given roots, and reports entity dimensions.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    public interface IEntityLayouter
    {
        void Layout(IDomainModel domainModel, IEnumerable<IEntity> entitiesToLayout, IEnumerable<IEntity> roots);
        int CalculateEstimatedHeight(IEntity entity);
        int EntityWidth { get; }
    }
}
