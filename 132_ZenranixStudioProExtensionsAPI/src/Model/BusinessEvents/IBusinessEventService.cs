/*
 * Business-event service document, addressable by qualified name. It ties together a definition, a
 * document string, the source API it came from and an ordered list of operation implementations.
 */
using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model.IntegrationOverview;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents
{
    public interface IBusinessEventService: IDocument
    {
        IQualifiedName<IBusinessEventService> QualifiedName { get; }
        IBusinessEventDefinition Definition { get; set; }
        string Document { get; set; }
        /// <summary>
        /// Each entry links a message name and an operation to an entity and a microflow.
        /// </summary>
        IReadOnlyList<IServiceOperation> GetOperationImplementations();
        void AddOperationImplementation(IServiceOperation operationImplementation);
        void RemoveOperationImplementation(IServiceOperation operationImplementation);
        void InsertOperationImplementation(int index, IServiceOperation operationImplementation);
        ISourceApi SourceApi { get; set; }
    }
}
