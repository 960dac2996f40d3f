/*
 * Creates the header-handling documents of a versioned web service: an XML schema, an import
 * mapping over it, and a microflow that takes the mapped entity and returns a user object. Each
 * document goes into the folder holding the service's container and is named from the container
 * name plus a suffix, passed through GetUniqueDocumentName. ImportPredefinedSchema writes schema
 * text into the project's resources directory and hands the file to ImportFile. ImportFile and
 * ImportSchemaDocument both build the mapping, add it, create the microflow and store both
 * identifiers on the service. When no mapping is produced, the identifiers are left unchanged and
 * false is returned.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration.View
{
    public class WebServiceSchemaImporter
    {
        private readonly VersionedService versionedService;
        private readonly IFileSystem fileSystem;
        /// <summary>
        /// For example, a container named Orders gives the base names Orders_Header_Schema,
        /// Orders_Header_Microflow and Orders_Header_Mapping before uniqueness is applied.
        /// </summary>
        private const string HEADER_SCHEMA_NAME_EXTENSION = "_Header_Schema";
        private const string HEADER_MICROFLOW_NAME_EXTENSION = "_Header_Microflow";
        private const string HEADER_MAPPING_NAME_EXTENSION = "_Header_Mapping";

        public WebServiceSchemaImporter(IFileSystem fileSystem, VersionedService versionedService)
        {
            this.versionedService = versionedService;
            this.fileSystem = fileSystem;
        }
        public bool ImportPredefinedSchema(string headerSelection, string schemaText, List<String> parameterSet)
        {
            // The resources directory sits under the project directory and is created before the
            // schema file is opened for writing.
            var resources = System.IO.Path.Combine(versionedService.GetProject().ProjectDir, "resources");
            fileSystem.CreateDirectory(resources);
            // The header selection becomes the file name, so "Security" is written to
            // resources/Security.xsd.
            var pathToSchema = System.IO.Path.Combine(resources, headerSelection + ".xsd");
            using (var f = fileSystem.OpenNewFileForWriting(pathToSchema))
                using (var sw = new System.IO.StreamWriter(f))
                {
                    sw.Write(schemaText);
                }
            return ImportFile(pathToSchema, parameterSet);
        }

        public bool ImportSchemaDocument(MxXmlSchema xmlSchema, List<String> parameterSet)
        {
            // A null schema returns false before any document is created.
            if (xmlSchema == null)
            {
                return false;
            }
            Option<IImportMapping> mappingOption = CreateHeaderImportMapping(xmlSchema, parameterSet);
            if (!mappingOption.HasValue)
            {
                return mappingOption.HasValue;
            }

            // The mapping is added only after it was produced; CreateHeaderMicroflow adds the
            // microflow to the folder itself.
            FolderBase.AddDocument(mappingOption.Value);

            versionedService.HeaderImportMappingId = mappingOption.Value.Apply(m => m.Identifier);
            versionedService.HeaderMicroflowId = CreateHeaderMicroflow(mappingOption.Value).Apply(m => m.Identifier);

            return mappingOption.HasValue;
        }

        public bool ImportFile(string path, List<String> parameterSet)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            var zenranixXmlSchema = CreateXmlSchema(path);
            // The schema is added to the folder before the mapping is attempted, so it remains
            // even when this method returns false.
            FolderBase.AddDocument(zenranixXmlSchema);
            Option<IImportMapping> importMappingOption = CreateHeaderImportMapping(zenranixXmlSchema, parameterSet);
            if (!importMappingOption.HasValue)
            {
                return false;
            }

            FolderBase.AddDocument(importMappingOption.Value);
            versionedService.HeaderImportMappingId = importMappingOption.Value.Apply(m => m.Identifier);
            versionedService.HeaderMicroflowId = CreateHeaderMicroflow(importMappingOption.Value).Apply(m => m.Identifier);
            return true;
        }

        /// <summary>
        /// The folder containing the service's container, where the schema, mapping and microflow
        /// are all placed.
        /// </summary>
        private IFolder FolderBase
        {
            get { return versionedService.Container.Container; }
        }

        private MxXmlSchema CreateXmlSchema(string path)
        {
            var documentType = PluginBase<DocumentTypeRegistry>.Instance.Get<MxXmlSchema>();
            var documentName = versionedService.GetModule()
              .GetUniqueDocumentName(documentType, versionedService.Container.Name + HEADER_SCHEMA_NAME_EXTENSION);
            var zenranixXmlSchema = new MxXmlSchema(FolderBase, documentName);

            zenranixXmlSchema.FilePath = path;
            // When ImportXsdFile returns null, the schema keeps its file path but gets no schema
            // map.
            var zenranixSchema = XmlSchemaEditor.ImportXsdFile(path);
            if (zenranixSchema != null)
            {
                zenranixXmlSchema.SetSchemaMap(zenranixSchema.Item2);
            }
            return zenranixXmlSchema;
        }

        /// <summary>
        /// With a non-empty selection, the named elements under the schema's first root element are
        /// checked and mapped automatically, and the element dialog is shown only if that yields no
        /// root mapping elements. Without a selection the dialog is always shown. A cancelled
        /// dialog gives None; otherwise the mapping is returned, and its domain model is generated
        /// first if it has root mapping elements.
        /// </summary>
        private Option<IImportMapping> CreateHeaderImportMapping(MxXmlSchema mxXmlSchema, List<String> selection)
        {
            INamedDocumentType importMappingType = PluginBase<DocumentTypeRegistry>.Instance.Get<ImportMapping>();
            string uniqueDocumentName = versionedService.GetModule()
                .GetUniqueDocumentName(importMappingType, versionedService.Container.Name + HEADER_MAPPING_NAME_EXTENSION);
            var importMapping = new ImportMapping(FolderBase, uniqueDocumentName);
            importMapping.MxXmlSchema = mxXmlSchema;

            if (selection != null && selection.Any())
            {
                // Only the first root element is considered; later roots are ignored.
                var rootElement = mxXmlSchema.RootElements.FirstOrDefault();
                if (rootElement != null)
                {
                    importMapping.RootElementName = rootElement.QualifiedName;
                    var rootElementNode = importMapping.GetRootElementNode(false);
                    foreach (string parameter in selection)
                    {
                        // Each parameter name is looked up below the root node, then expanded and
                        // checked so the generator creates mapping elements for it.
                        var child = rootElementNode.FindNode(parameter);
                        child.IsExpanded = true;
                        child.Check();
                    }
                    var generator = new MappingElementGenerator(importMapping);
                    generator.CreateMappingElements(rootElementNode);
                }
                // This fallback also covers a schema without root elements, where nothing was
                // generated.
                if (!importMapping.RootMappingElements.Any())
                {
                    bool selected = DoSelectElements(importMapping);
                    if (!selected)
                    {
                        return Option.None;
                    }
                }
            }
            else
            {
                if (!DoSelectElements(importMapping))
                {
                    return Option.None;
                }
            }
            // A dialog confirmed with nothing selected still returns a mapping, but no domain
            // model is generated for it.
            if (importMapping.RootMappingElements.Any())
            {
                // No log is shown (ShowLog stays false), so no dialogs are needed.
                importMapping.GenerateDomainModel(new MapAutomaticallySettings
                {
                    AllowOverwrite = true
                }, null);
            }

            return importMapping;
        }

        /// <summary>
        /// Opens ElementForm on the mapping through ShowDialogInTransaction; callers treat false as
        /// a cancel.
        /// </summary>
        private static bool DoSelectElements(IMappingDocument importMapping)
        {
            return FormSpecUtil.ShowDialogInTransaction(new ElementForm(importMapping), importMapping, "select schema elements");
        }

        /// <summary>
        /// Builds and adds the header microflow. When the mapping has root mapping elements, the
        /// first one's entity becomes an object parameter named after that entity and placed at
        /// (100, 0). The return type is set to the system user object whether or not a parameter
        /// was added.
        /// </summary>
        private Microflow CreateHeaderMicroflow(IMappingDocument importMapping)
        {
            INamedDocumentType documentType = PluginBase<DocumentTypeRegistry>.Instance.Get<Microflow>();
            string documentName = versionedService.GetModule()
              .GetUniqueDocumentName(documentType, versionedService.Container.Name + HEADER_MICROFLOW_NAME_EXTENSION);
            var microflow = new Microflow(FolderBase, documentName);
            microflow.Init();

            if (importMapping.RootMappingElements.Any())
            {
                var firstRootElement = importMapping.RootMappingElements.FirstOrDefault();
                if (firstRootElement != null)
                {
                    var entityId = firstRootElement.EntityId;
                    var parameter = new MicroflowParameter(microflow.ObjectCollection, new Location(100, 0), entityId.Name, DataType.Object(entityId));
                    microflow.ObjectCollection.AddMicroflowObject(parameter, new System.Drawing.Rectangle(new System.Drawing.Point(100, 0), MicroflowParameter.DEFAULT_SIZE));
                }
            }
            microflow.ReturnType = DataType.Object(SystemModule.UserId);
            FolderBase.AddDocument(microflow);
            return microflow;
        }
    }
}
