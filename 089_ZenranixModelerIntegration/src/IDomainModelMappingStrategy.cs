/*
 * Declares a strategy that maps a list of object mapping elements to an entity in a domain model,
 * optionally with predefined entities keyed by parameter name.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration {
    public interface IDomainModelMappingStrategy {
        IEntity Map(IList<IObjectMappingElement> mappingElements, IDomainModel domainModel,
            IDictionary<String, IEntity> predefinedParameterNameMapping = null);
    }
}
