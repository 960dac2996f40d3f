/*
 * Links a message name and an operation string to an entity and a microflow, both held as
 * qualified names rather than as objects.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents
{
    public interface IServiceOperation: IElement, IStructure
    {
        string MessageName { get; set; }
        string Operation { get; set; }
        IQualifiedName<IEntity> Entity { get; set; }
        IQualifiedName<IMicroflow> Microflow { get; set; }
    }
}
