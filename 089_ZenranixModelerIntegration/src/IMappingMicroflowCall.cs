/*
 * Contract for a microflow call attached to a mapping node. The generic base fixes its owner type
 * to IObjectMappingElement. It names the microflow both by identifier and by object, and keeps a
 * list of parameter mappings that can be cleared, added to and checked.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Mappings", "MappingMicroflowCall")]
    public interface IMappingMicroflowCall : IDocumentObject<IObjectMappingElement>
    {
        MicroflowIdentifier MicroflowId { get; set; }
        IMicroflow Microflow { get; set; }

        IList<IMappingMicroflowParameter> ParameterMappings { get; }

        void ClearParameterMappings();
        bool CheckParameters();
        void AddParameterMapping(IMappingMicroflowParameter mapping);

        /// <summary>
        /// Unlike CheckParameters, which returns only a bool, this check also writes its findings
        /// into the supplied problems collection.
        /// </summary>
        bool CheckInternal(IProblems problems);
        /// <summary>
        /// Usages are reported through the callback and tied to the given object and property name.
        /// </summary>
        void CollectUsages(Common.AddUsageCallback addUsage, IDocumentObject obj, string propertyName = "");
    }
}
