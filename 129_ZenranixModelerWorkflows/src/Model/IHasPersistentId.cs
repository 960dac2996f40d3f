/*
 * A storage object that carries a settable Guid as its persistent identifier.
 */
using System;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.Model
{
    public interface IHasPersistentId : IStorageObject
    {
        Guid PersistentId { get; set; }
    }
}
