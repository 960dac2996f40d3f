/*
 * Lets the user pick a header schema from predefined text, an existing schema document or an XSD
 * file, then builds an import mapping and a header microflow from it for a versioned web service.
 * ImportPredefinedSchema writes the text to an .xsd file and continues as ImportFile, which first
 * wraps the file in a new schema document. CreateHeaderImportMapping either asks the user to
 * select elements or matches the selected parameters against the schema's first root element. When
 * a mapping results, the service stores the identifiers of the mapping and of the new microflow,
 * which takes the first mapped entity as its parameter and returns a system user object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.Plugins;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.WebServices;

namespace Zenranix.Modeler.Integration.WebServices {
    public class WebServiceSchemaImporter {
        private const string HEADER_SCHEMA_NAME_EXTENSION = "_Header_Schema";
        private const string HEADER_MICROFLOW_NAME_EXTENSION = "_Header_Microflow";
        private const string HEADER_MAPPING_NAME_EXTENSION = "_Header_Mapping";

        private readonly VersionedService versionedService;
        /// <summary>
        /// Passed as the first two flags of AddDocument for each document created here, except the
        /// mapping built from a file, whose second flag is always true.
        /// </summary>
        private readonly bool saveDocuments;

        public WebServiceSchemaImporter(VersionedService versionedService, bool saveDocuments) {
            this.versionedService = versionedService;
            this.saveDocuments = saveDocuments;
        }

        public void ImportSchema() {
            var form = new ImportHeaderSchemaForm(versionedService);
            // A dismissed dialog returns silently, so neither result message below is shown.
            if (!form.ShowDialog())
                return;

            List<string> parameters = form.GetSelectedParameters().ToList();
            // Stays false if the source matches none of the cases, which reports the wizard as
            // cancelled.
            bool save = false;

            switch (form.HeaderSchemaSource) {
                case HeaderSchemaSource.Predefined:
                    save = ImportPredefinedSchema(form.SelectedHeaderSchema, form.GetSelectedSchemaText(), parameters); break;

                case HeaderSchemaSource.SchemaDocument:
                    save = ImportSchemaDocument(form.SelectedSchema, parameters); break;

                case HeaderSchemaSource.File:
                    save = ImportFile(form.SchemaFile, parameters); break;
            }

            if (save) {
                Dialogs.Info("The authentication schema has been imported.");
            }
            else {
                Dialogs.Info("The authentication schema has not been imported, because the wizard was cancelled.");
            }
        }

        public bool ImportPredefinedSchema(string headerSelection, string schemaText, List<string> parameterSet) {
            // The resources folder is created on demand. File.CreateText overwrites any existing
            // file named headerSelection plus ".xsd".
            var resourcesDir = Path.Combine(versionedService.GetProject().ProjectDir, "resources");
            if (!Directory.Exists(resourcesDir))
                Directory.CreateDirectory(resourcesDir);

            var schemaFile = Path.Combine(resourcesDir, headerSelection + ".xsd");
            using (StreamWriter writer = File.CreateText(schemaFile)) {
                writer.Write(schemaText);
            }

            // The written file stays on disk even when the mapping step is cancelled and this
            // returns false.
            return ImportFile(schemaFile, parameterSet);
        }

        bool ImportSchemaDocument(MxXmlSchema xmlSchema, List<string> parameterSet) {
            if (xmlSchema == null)
                return false;

            var newMapping = CreateHeaderImportMapping(xmlSchema, parameterSet);
            if (newMapping.HasValue) {
                // The schema document already exists, so only the mapping is added here; the
                // microflow is added inside CreateHeaderMicroflow.
                this.FolderBase.AddDocument(newMapping.Value, saveDocuments, saveDocuments);
                versionedService.ImportMappingId = newMapping.Value.Apply(m => m.Identifier);
                versionedService.HeaderMicroflowId = CreateHeaderMicroflow(newMapping.Value).Apply(m => m.Identifier);
            }
            return newMapping.HasValue;
        }

        bool ImportFile(string path, List<string> parameterSet) {
            if (string.IsNullOrEmpty(path))
                return false;

            // The schema document is built before the mapping but added to the folder only after
            // the mapping succeeds, so a cancelled selection leaves no new documents.
            var xmlSchema = CreateXmlSchema(path);
            var newMapping = CreateHeaderImportMapping(xmlSchema, parameterSet);
            if (!newMapping.HasValue)
                return false;
            
            this.FolderBase.AddDocument(xmlSchema, saveDocuments, saveDocuments);
            this.FolderBase.AddDocument(newMapping.Value, saveDocuments, true);
            versionedService.ImportMappingId = newMapping.Value.Apply(m => m.Identifier);
            versionedService.HeaderMicroflowId = CreateHeaderMicroflow(newMapping.Value).Apply(m => m.Identifier);
            return true;
        }

        IFolder FolderBase {
            // Documents go two levels up from the service, into the container of the service's
            // container.
            get { return versionedService.Container.Container; }
        }

        MxXmlSchema CreateXmlSchema(string path) {
            var documentType = PluginBase<DocumentTypeRegistry>.Instance.Get<MxXmlSchema>();
            // The base name is the container name plus a suffix, for example "Orders" gives
            // "Orders_Header_Schema", passed to the module to get a unique document name.
            var name = versionedService.GetModule().GetUniqueDocumentName(documentType, versionedService.Container.Name + HEADER_SCHEMA_NAME_EXTENSION);
            var xmlSchema = new MxXmlSchema(this.FolderBase, name) {FilePath = path};
            // If the XSD import yields null, the schema document is still returned, but without a
            // schema map.
            var schema = XmlSchemaEditor.ImportXsdFile(path);
            if (schema != null) {
                xmlSchema.SetSchemaMap(schema.Item2);
            }
            return xmlSchema;
        }

        Option<ImportMapping> CreateHeaderImportMapping(MxXmlSchema xmlSchema, List<string> parameterSet) {
            var documentType = PluginBase<DocumentTypeRegistry>.Instance.Get<ImportMapping>();
            var name = versionedService.GetModule().GetUniqueDocumentName(documentType, versionedService.Container.Name + HEADER_MAPPING_NAME_EXTENSION);
            var importMapping = new ImportMapping(this.FolderBase, name);
            var schemaRef = new ImportMappingXmlSchemaRef(importMapping, xmlSchema);
            importMapping.SchemaRef = schemaRef;
            bool elementsChanged = false;

            // With no parameters the user picks the elements interactively; otherwise they are
            // checked against the parameter names.
            if (parameterSet == null || !parameterSet.Any()) {
                elementsChanged = importMapping.DoSelectElements();
                if (!elementsChanged) {
                    // Only the interactive path can return empty. The parameter path always
                    // returns a mapping, even with no root element or no changes.
                    return Option.Empty<ImportMapping>();
                }
            }
            else {
                var rootElement = xmlSchema.GetRootElements().FirstOrDefault();
                if (rootElement != null) {
                    // Stores the qualified root name, such as "ns:AuthHeader"; the WSDL builder
                    // later keeps only the part after the last colon.
                    schemaRef.XsdRootElementName = rootElement.QualifiedName.ToString();
                    var importer = new ImportMappingGenerator();
                    elementsChanged = importer.CheckElements(importMapping, rootElement, parameterSet);
                }
            }
            if (elementsChanged) {
                // The domain model is regenerated only when the element selection changed.
                importMapping.DoGenerateDomainModel();
            }
            return Option.New(importMapping);
        }
        
        Microflow CreateHeaderMicroflow(ImportMapping importMapping) {
            var documentType = PluginBase<DocumentTypeRegistry>.Instance.Get<Microflow>();
            var name = versionedService.GetModule().GetUniqueDocumentName(documentType, versionedService.Container.Name + HEADER_MICROFLOW_NAME_EXTENSION);
            Microflow microflow = new Microflow(this.FolderBase, name);
            microflow.Init();

            if (importMapping.Elements.Any())
            {
                // Only the first mapping element becomes a parameter, named after its entity and
                // placed at (100, 0).
                ImportMappingObjectElement objectElement = importMapping.Elements.FirstOrDefault();
                if (objectElement != null) {
                    var entityId = objectElement.EntityId;
                    var parameter = new MicroflowParameter(microflow.ObjectCollection, new Point(100, 0), entityId.Name,
                        DataType.Object(entityId, versionedService));
                    microflow.ObjectCollection.AddMicroFlowObject(parameter, new Rectangle(new Point(100, 0), MicroflowParameter.DEFAULT_SIZE));
                }
            }
            // The return type is the system user object whether or not a parameter was added.
            microflow.ReturnType = DataType.Object(SystemModule.UserId, versionedService);
            this.FolderBase.AddDocument(microflow, saveDocuments, saveDocuments);
            return microflow;
        }
    }
}
