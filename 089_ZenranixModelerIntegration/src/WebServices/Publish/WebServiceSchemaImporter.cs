/*
 * Attaches an authentication header schema to a versioned service. ImportHeaderSchemaForm asks for
 * a source, the chosen schema is turned into an import mapping, and a microflow is created that
 * takes the mapped entity as a parameter. A predefined schema is written as an .xsd file under the
 * project's resources directory and then takes the file path, which also creates a schema
 * document. A schema document picked from the model is used as it is. Generated documents get
 * unique names built from the service container's name plus a fixed suffix and live in FolderBase.
 * The mapping and microflow identifiers are then stored on the versioned service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.Base;
using Zenranix.Modeler.Integration.Converters;
using Zenranix.Modeler.Integration.Converters.Wizard;
using Zenranix.Modeler.Integration.Converters.Wizard.Modules;
using Zenranix.Modeler.Integration.ImportMappings;
using Zenranix.Modeler.Integration.ImportMappings.MappingElements;
using Zenranix.Modeler.Integration.Resources;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebServices;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    // A small collection of heavily related methods operating on a versioned service
    public class WebServiceSchemaImporter
    {
        /// <summary>
        /// These suffixes are appended to the container's name to form the base names passed to
        /// GetUniqueDocumentName.
        /// </summary>
        private const string HEADER_SCHEMA_NAME_EXTENSION = "_Header_Schema";
        private const string HEADER_MICROFLOW_NAME_EXTENSION = "_Header_Microflow";
        private const string HEADER_MAPPING_NAME_EXTENSION = "_Header_Mapping";
        
        private readonly VersionedService versionedService;

        /// <summary>
        /// Passed as arguments to every FolderBase.AddDocument call below.
        /// </summary>
        private readonly bool saveDocuments;
        
        public WebServiceSchemaImporter(VersionedService versionedService, bool saveDocuments)
        {
            this.versionedService = versionedService;
            this.saveDocuments = saveDocuments;
        }
       
        /// <summary>
        /// Closing the dialog without confirming returns silently. Any false result, including a
        /// source the switch does not handle, is reported as a cancelled wizard.
        /// </summary>
        public void ImportSchema()
        {
            ImportHeaderSchemaForm importHeaderSchemaForm = new ImportHeaderSchemaForm(versionedService);
            if (!importHeaderSchemaForm.ShowDialog())
                return;
            // An empty selection makes CreateHeaderImportMapping fall back to interactive element
            // selection.
            List<string> parameterSet = importHeaderSchemaForm.GetSelectedParameters().ToList();
            bool result = false;
            switch (importHeaderSchemaForm.HeaderSchemaSource)
            {
                case HeaderSchemaSource.Predefined:
                    result = ImportPredefinedSchema(importHeaderSchemaForm.SelectedHeaderSchema, importHeaderSchemaForm.GetSelectedSchemaText(), parameterSet);
                    break;
                case HeaderSchemaSource.SchemaDocument:
                    result = ImportSchemaDocument(importHeaderSchemaForm.SelectedSchema, parameterSet);
                    break;
                case HeaderSchemaSource.File:
                    result = ImportFile(importHeaderSchemaForm.SchemaFile, parameterSet);
                    break;
            }

            if (result)
                Dialogs.Info("The authentication schema has been imported.");
            else
                Dialogs.Info("The authentication schema has not been imported, because the wizard was cancelled.");
        }

        /// <summary>
        /// File.CreateText overwrites an existing file of the same name. For example, selection
        /// "Basic" writes &lt;ProjectDir&gt;/resources/Basic.xsd, and the file stays on disk even
        /// if the wizard is then cancelled.
        /// </summary>
        public bool ImportPredefinedSchema(string headerSelection, string schemaText, List<string> parameterSet)
        {
            string tempDir = Path.Combine(versionedService.GetProject().ProjectDir, "resources");
            if (!Directory.Exists(tempDir))
                Directory.CreateDirectory(tempDir);
            string resourcePath = Path.Combine(tempDir, headerSelection + ".xsd");
            using (StreamWriter sw = File.CreateText(resourcePath))
            {
                sw.Write(schemaText);
            }
            return ImportFile(resourcePath, parameterSet);
        }

        /// <summary>
        /// The schema document already exists in the model, so only the mapping and the microflow
        /// are created here.
        /// </summary>
        private bool ImportSchemaDocument(MxXmlSchema xmlSchema, List<string> parameterSet)
        {
            if (xmlSchema == null)
                return false;

            Option<ImportMapping> option = CreateHeaderImportMapping(xmlSchema, parameterSet);

            if (option.HasValue)
            {
                // The mapping is added to the folder before the microflow that refers to it is
                // built.
                FolderBase.AddDocument(option.Value, saveDocuments, saveDocuments);
                versionedService.ImportMappingId = option.Value.Apply(m => m.Identifier);
                versionedService.HeaderMicroflowId = CreateHeaderMicroflow(option.Value).Apply(m => m.Identifier);
            }

            return option.HasValue;
        }

        /// <summary>
        /// The schema is built from the file first, but it is passed to AddDocument only after a
        /// mapping has been obtained. A cancelled mapping therefore leaves the schema unadded.
        /// </summary>
        private bool ImportFile(string path, List<string> parameterSet)
        {
            if (string.IsNullOrEmpty(path))
                return false;

            MxXmlSchema mxXmlSchema = CreateXmlSchema(path);

            Option<ImportMapping> option = CreateHeaderImportMapping(mxXmlSchema, parameterSet);

            if (!option.HasValue)
                return false;

            FolderBase.AddDocument(mxXmlSchema, saveDocuments, saveDocuments);
            FolderBase.AddDocument(option.Value, saveDocuments, true);
            versionedService.ImportMappingId = option.Value.Apply(m => m.Identifier);
            versionedService.HeaderMicroflowId = CreateHeaderMicroflow(option.Value).Apply(m => m.Identifier);

            return true;
        }

        /// <summary>
        /// The folder that holds the service's container, two levels up from the versioned service.
        /// </summary>
        private IFolder FolderBase
        {
            get { return versionedService.Container.Container; }
        }

        /// <summary>
        /// FilePath is set even when ImportXsdFile returns null. In that case no schema map is
        /// assigned.
        /// </summary>
        private MxXmlSchema CreateXmlSchema(string path)
        {
            var dt = PluginBase<DocumentTypeRegistry>.Instance.Get<MxXmlSchema>();
            string name = versionedService.GetModule().GetUniqueDocumentName(dt, versionedService.Container.Name + HEADER_SCHEMA_NAME_EXTENSION);

            MxXmlSchema xmlSchema = new MxXmlSchema(FolderBase, name);

            xmlSchema.FilePath = path;
            var imported = XmlSchemaEditor.ImportXsdFile(path);
            if (imported != null)
                xmlSchema.SetSchemaMap(imported.Item2);
            return xmlSchema;
        }

        /// <summary>
        /// There are two modes. With a null or empty parameter set, the user picks elements
        /// interactively, and cancelling yields an empty option. Otherwise the first root element
        /// is chosen automatically and ImportMappingGenerator checks the listed parameters. In that
        /// mode a missing root or a failed check still returns the mapping, just without a
        /// generated domain model, so callers see HasValue as true.
        /// </summary>
        private Option<ImportMapping> CreateHeaderImportMapping(MxXmlSchema xmlSchema, List<string> parameterSet)
        {
            var dt = PluginBase<DocumentTypeRegistry>.Instance.Get<ImportMapping>();
            string name = versionedService.GetModule().GetUniqueDocumentName(dt, versionedService.Container.Name + HEADER_MAPPING_NAME_EXTENSION);

            ImportMapping importMapping = new ImportMapping(FolderBase, name);
            ImportMappingXmlSchemaRef schemaRef = new ImportMappingXmlSchemaRef(importMapping, xmlSchema);
            importMapping.SchemaRef = schemaRef;

            bool result = false;
            if (parameterSet == null || !parameterSet.Any())
            {
                result = importMapping.DoSelectElements();
                if (result == false)
                    return Option.Empty<ImportMapping>();
            }
            else
            {
                Element root = xmlSchema.GetRootElements().FirstOrDefault();
                if (root != null)
                {
                    // The root's qualified name is stored on the schema reference before the
                    // generator checks elements under it.
                    schemaRef.XsdRootElementName = root.QualifiedName.ToString();
                    ImportMappingGenerator generator = new ImportMappingGenerator();
                    result = generator.CheckElements(importMapping, root, parameterSet);
                }
            }

            // The domain model is generated only when elements were successfully selected or
            // checked.
            if (result)
                importMapping.DoGenerateDomainModel(false);

            return Option.New(importMapping);
        }

        /// <summary>
        /// The parameter comes from the first mapping element's entity and is named after it. A
        /// mapping without elements yields a microflow with no parameter.
        /// </summary>
        private Microflow CreateHeaderMicroflow(ImportMapping importMapping)
        {
            var dt = PluginBase<DocumentTypeRegistry>.Instance.Get<Microflow>();
            string name = versionedService.GetModule().GetUniqueDocumentName(dt, versionedService.Container.Name + HEADER_MICROFLOW_NAME_EXTENSION);

            Microflow microflow = new Microflow(FolderBase, name);
            microflow.Init();

            if (importMapping.Elements.Any())
            {
                var element = importMapping.Elements.FirstOrDefault();
                if (element != null)
                {
                    EntityIdentifier identifier = element.EntityId;

                    MicroflowParameter parameter = new MicroflowParameter(microflow.ObjectCollection, new System.Drawing.Point(100, 0), identifier.Name, DataType.Object(identifier, versionedService));
                    microflow.ObjectCollection.AddMicroFlowObject(parameter, new System.Drawing.Rectangle(new System.Drawing.Point(100, 0), MicroflowParameter.DEFAULT_SIZE));
                }
            }
            // The return type is fixed to an object of Projects.SystemModule.UserId.
            microflow.ReturnType = DataType.Object(Projects.SystemModule.UserId, versionedService);

            // Unlike the mapping, which the callers add, the microflow is added to the folder
            // here.
            FolderBase.AddDocument(microflow, saveDocuments, saveDocuments);

            return microflow;
        }
    }
}
