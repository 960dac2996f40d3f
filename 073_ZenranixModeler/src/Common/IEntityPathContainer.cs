/*
 * Extends an entity container with the entity path it refers to.
 */
using Zenranix.Modeler.DomainModels.Paths;
#nullable enable

namespace Zenranix.Modeler.Common
{
    public interface IEntityPathContainer : IEntityContainer
    {
        EntityPath EntityPath { get; }
	}
}
