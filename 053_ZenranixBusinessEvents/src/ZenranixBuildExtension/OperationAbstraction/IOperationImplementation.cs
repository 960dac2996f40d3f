/*
 * Declares the link between a business event service operation and the entity and microflow that
 * implement it, both referenced by qualified name, and names the publish and subscribe directions.
 */
using System;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension.OperationAbstraction
{
    public enum OperationAction
    {
        Publish, Subscribe
    }

    public interface IOperationImplementation
    {
        String Operation { get; set; }

        IQualifiedName<IEntity> Entity { get; set; }

        IQualifiedName<IMicroflow> Microflow { get; set; }

        /// <summary>
        /// Only ServiceOperation is read-only; the operation name, entity and microflow can be
        /// reassigned.
        /// </summary>
        IServiceOperation ServiceOperation { get; }
    }
}
