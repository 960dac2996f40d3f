/*
 * Contract for a mapping document that names one source. The source is an imported web service
 * operation, an XML schema, a JSON structure or a message definition, each given as both an
 * identifier and an object. The document keeps a list of root object mapping elements and reads
 * schema elements from the source through GetRootElement and GetElement. It builds element node
 * trees through GetRootElementNode or its legacy variant, and checks its mapped elements against
 * the schema. Domain model generation has a dialog-driven entry point and a command-line entry
 * point.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.JsonSchema;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public interface IMappingDocument : INamedDocument, IRootMappingElementContainer, ICheckable, IHasUsages
    {
        bool HasValidSource();

        /// <summary>
        /// GetRootElement returns the top of the source structure, and GetElement looks up one
        /// element of that structure by its path.
        /// </summary>
        IElement GetRootElement();
        IElement GetElement(IElementPath objectElementPath);

        ImportedWebServiceIdentifier ImportedWebServiceId { get; set; }
        IImportedWebService ImportedWebService { get; set; }
        string ServiceName { get; set; }
        string OperationName { get; set; }

        string PublicName { get; }
        string SchemaName { get; }

        XmlSchemaIdentifier XmlSchemaId { get; set; }
        JsonStructureIdentifier JsonStructureId { get; set; }
        MessageDefinitionIdentifier MessageDefinitionId { get; set; }
        MxXmlSchema MxXmlSchema { get; set; }
        JsonStructure JsonStructure { get; set; }
        MessageDefinition MessageDefinition { get; set; }
        MappingSourceReference MappingSourceReference { get; set; }

        string RootElementName { get; set; }
        MappingType MappingType { get; }
        IEnumerable<ContentType> AllowedContentTypes { get; }

        IList<IObjectMappingElement> RootMappingElements { get; }

        IEntity ParameterEntity { get; set; }

        /// <summary>
        /// Legacy counterpart of GetRootElementNode. It takes the same flag and an optional root
        /// element, which defaults to null, but here the flag is not optional.
        /// </summary>
        LegacyElementNode LegacyGetRootElementNode(bool initializeFromMappingElements, IElement rootElement = null);

        /// <summary>
        /// Builds the element tree the mapping generator and the element selectors take, optionally
        /// filled from the existing mapping elements.
        /// </summary>
        ElementNode GetRootElementNode(bool initializeFromMappingElements = false, IElement rootElement = null);

        IList<IMappingElement> Children { get; }
        /// <summary>
        /// Takes the map-automatically settings and a dialogs service. The command-line variant
        /// below takes no settings but needs an explicit global transaction manager and an option
        /// provider, which may be null.
        /// </summary>
        void GenerateDomainModel(MapAutomaticallySettings mapAutomaticallySettings, IDialogs dialogs);
        
        // Only to be used to run export from command line
        void DoGenerateDomainModel(IDialogs dialogs, IGlobalTransactionManager globalTransactionManager, [CanBeNull] Utility.CommandLine.IOptionProvider optionProvider);

        /// <summary>
        /// Removes the existing mapping elements from the document, which leaves IsMapped to report
        /// on an empty tree.
        /// </summary>
        void ClearMappingElements();
        /// <summary>
        /// The problems found are added to the supplied IProblems collection rather than returned.
        /// </summary>
        void CheckAgainstSchema(IProblems problems);

        bool IsMapped();

        DataTypesList ParameterDataTypes { get; }

        /// <summary>
        /// Builds a JSON schema for the requested schema version, so one document can yield schemas
        /// for more than one version.
        /// </summary>
        Zenranix.Modeler.Integration.JsonSchema.JSchema JSchema(JsonSchemaVersion version);
    }
}
