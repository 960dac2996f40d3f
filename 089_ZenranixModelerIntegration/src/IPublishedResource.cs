/*
 * Checkable document object that exposes a data entity.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    public interface IPublishedResource : IDocumentObject, ICheckable
    {
        IDataEntity DataEntity { get; }
    }
}
