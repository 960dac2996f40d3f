/*
 * Writes every imported web service of the project's user modules into one directory as WSDL and
 * XSD files. For each service, CreateUriMapping first assigns each stored document location a
 * target file path built from a shared prefix. ExportImportedServiceFiles then writes the WSDLs
 * and schemas. Before writing, the Fix methods replace import and include locations found in that
 * mapping with bare file names, so the written files reference each other as siblings in the
 * directory.
 */
namespace Zenranix.Modeler.Integration.WebServices
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Web.Services.Description;
    using System.Xml.Schema;

    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Integration.XmlSchemas;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Utility.Collections;

    public class WsdlExporter
    {
        private readonly IProject project;

        public WsdlExporter(IProject project)
        {
            this.project = project;
        }

        /// <summary>
        /// Creates the directory when it is missing; only modules in the User category are
        /// exported.
        /// </summary>
        public void ExportFiles(string wsdlsDir)
        {
            if (!Directory.Exists(wsdlsDir))
            {
                Directory.CreateDirectory(wsdlsDir);
            }

            foreach (var module in project.GetModules(ModuleCategory.User))
            {
                foreach (var importedWebService in module.GetDocuments<ImportedWebService>(false))
                {
                    ExportImportedServiceFiles(importedWebService, wsdlsDir);
                }
            }
        }

        private void ExportImportedServiceFiles(
            ImportedWebService importedWebService,
            string wsdlsDir)
        {
            // The prefix combines module and service names; module M with service S in directory D
            // gives D/M.S.wsdl, D/M.S.1.wsdl, D/M.S.1.xsd and so on.
            var serviceName = string.Format("{0}.{1}", importedWebService.GetModule().Name, importedWebService.Name);
            var filePathPrefix = Path.Combine(wsdlsDir, serviceName);
            var uriMapping = this.CreateUriMapping(importedWebService, filePathPrefix);

            foreach (var wsdlDescription in importedWebService.Description.WsdlContentss)
            {
                var serviceDescription = ServiceDescription.Read(new StringReader(wsdlDescription.Contents));
                string destinationFilePath;
                // A WSDL without a location, or one that has no mapping entry, is written to the
                // unnumbered prefix.wsdl path.
                if (string.IsNullOrEmpty(wsdlDescription.Location)
                    || !uriMapping.TryGetValue(wsdlDescription.Location, out destinationFilePath))
                {
                    destinationFilePath = filePathPrefix + ".wsdl";
                }

                // The stored location is needed as the base for resolving relative import and
                // include locations.
                if (!string.IsNullOrEmpty(wsdlDescription.Location))
                {
                    var uri = new Uri(wsdlDescription.Location);
                    this.FixServiceDescriptionIncludes(uriMapping, serviceDescription, uri);
                }
                serviceDescription.Write(destinationFilePath);
            }

            foreach (var schema in importedWebService.Description.SchemaContentss)
            {
                // Schemas without a location have no mapping entry and are not written.
                if (!string.IsNullOrEmpty(schema.Location))
                {
                    var schemaFile = XmlSchema.Read(new StringReader(schema.Contents), null);
                    this.FixSchemaIncludes(uriMapping, schemaFile, new Uri(schema.Location));
                    using (var writer = new StreamWriter(uriMapping[schema.Location]))
                    {
                        schemaFile.Write(writer);
                    }
                }
            }
        }

        /// <summary>
        /// Located schemas are numbered from 1 (prefix.1.xsd, prefix.2.xsd). The first located
        /// WSDL, which is the root because it is stored first, gets prefix.wsdl, and later ones get
        /// prefix.1.wsdl, prefix.2.wsdl. A repeated location keeps the path assigned last.
        /// </summary>
        private Dictionary<string, string> CreateUriMapping(ImportedWebService importedWebService, string filePathPrefix)
        {
            var uriMapping = new Dictionary<string, string>();
            var i = 0;
            foreach (var schema in importedWebService.Description.SchemaContentss)
            {
                if (string.IsNullOrEmpty(schema.Location))
                {
                    continue;
                }

                i++;
                var filePath = string.Format("{0}.{1}.xsd", filePathPrefix, i);
                uriMapping[schema.Location] = filePath;
            }

            {
                var j = 0;
                foreach (var wsdl in importedWebService.Description.WsdlContentss)
                {
                    if (string.IsNullOrEmpty(wsdl.Location))
                    {
                        continue;
                    }

                    string filePath;
                    if (j == 0)
                    {
                        filePath = string.Format("{0}.wsdl", filePathPrefix);
                    }
                    else
                    {
                        filePath = string.Format("{0}.{1}.wsdl", filePathPrefix, j);
                    }

                    uriMapping[wsdl.Location] = filePath;
                    j++;
                }

                return uriMapping;
            }
        }

        private void FixServiceDescriptionIncludes(
            Dictionary<string, string> uriMapping,
            ServiceDescription serviceDescription,
            Uri baseUri)
        {
            foreach (Import import in serviceDescription.Imports)
            {
                if (import.Location != null)
                {
                    // Relative locations are resolved against the containing document's URI, and
                    // the absolute form is compared with the mapping keys as text.
                    var importUri = new Uri(import.Location, UriKind.RelativeOrAbsolute);
                    if (!importUri.IsAbsoluteUri)
                    {
                        importUri = new Uri(baseUri, importUri);
                    }

                    if (uriMapping.ContainsKey(importUri.ToString()))
                    {
                        // Only the file name is written, because all exported files sit in the
                        // same directory.
                        var destinationFilePath = uriMapping[importUri.ToString()];
                        import.Location = Path.GetFileName(destinationFilePath);
                    }
                }
            }

            // Schemas embedded in the WSDL types section can reference external schemas too, so
            // they are rewritten against the same base URI.
            foreach (XmlSchema schema in serviceDescription.Types.Schemas)
            {
                this.FixSchemaIncludes(uriMapping, schema, baseUri);
            }
        }

        private void FixSchemaIncludes(
            Dictionary<string, string> uriMapping,
            XmlSchema schema,
            Uri baseUri)
        {
            foreach (XmlSchemaObject include in schema.Includes)
            {
                // Covers include, import and redefine entries alike; those without a
                // schemaLocation are left unchanged.
                var includeObject = (XmlSchemaExternal)include;
                if (includeObject.SchemaLocation != null)
                {
                    var includeUri = new Uri(includeObject.SchemaLocation, UriKind.RelativeOrAbsolute);
                    if (!includeUri.IsAbsoluteUri)
                    {
                        includeUri = new Uri(baseUri, includeUri);
                    }

                    if (uriMapping.ContainsKey(includeUri.ToString()))
                    {
                        var destinationFilePath = uriMapping[includeUri.ToString()];
                        includeObject.SchemaLocation = Path.GetFileName(destinationFilePath);
                    }
                }
            }
        }
    }
}
