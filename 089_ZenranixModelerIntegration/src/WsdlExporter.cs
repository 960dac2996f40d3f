/*
 * Writes the WSDL and XSD documents of every imported web service in all project modules into one
 * directory. Import and include references are rewritten to point at the sibling output files
 * instead of the source URIs. For each service, a map from each non-empty source location to a
 * local path is built first. The WSDL and schema passes then use that map both to name their
 * output files and to rewrite references. The directory is created when missing, and file names
 * start with the service's full identifier.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Services.Description;
using System.Xml;
using System.Xml.Schema;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    public class WsdlExporter
    {
        private readonly IProject project;
        public WsdlExporter(IProject project)
        {
            this.project = project;
        }
        public void ExportFiles(string wsdlsDir)
        {
            if (!Directory.Exists(wsdlsDir))
                Directory.CreateDirectory(wsdlsDir);

            foreach (var module in project.GetModules(ModuleCategory.All))
            {
                foreach (var importedWebService in module.GetDocuments<IImportedWebService>(false))
                {
                    ExportImportedServiceFiles(importedWebService, wsdlsDir);
                }
            }
        }

        private void ExportImportedServiceFiles(IImportedWebService importedWebService, string wsdlsDir)
        {
            var filePathPrefix = Path.Combine(wsdlsDir, importedWebService.Identifier.FullName);
            var uriMapping = CreateUriMapping(importedWebService, filePathPrefix);

            foreach (var wsdl in importedWebService.WsdlDescription.WsdlEntries)
            {
                var serviceDescription = ServiceDescription.Read(new StringReader(wsdl.Contents));
                // Entries without a location keep the base name prefix.wsdl, and their references
                // are not rewritten, because rewriting needs a base URI.
                var filePath = string.Format("{0}.wsdl", filePathPrefix);
                if (!string.IsNullOrEmpty(wsdl.Location))
                {
                    string path;
                    if (uriMapping.TryGetValue(wsdl.Location, out path))
                        filePath = path;

                    var baseUri = new Uri(wsdl.Location);
                    FixServiceDescriptionIncludes(uriMapping, serviceDescription, baseUri);
                }

                serviceDescription.Write(filePath);
            }

            foreach (var xsd in importedWebService.WsdlDescription.SchemaEntries)
            {
                // Schema entries without a location are skipped, since the map holds no file name
                // for them.
                if (!string.IsNullOrEmpty(xsd.Location))
                {
                    // With XmlResolver set to null, DTD parsing cannot load external resources
                    // while the schema is read.
                    var readerSettings = new XmlReaderSettings { XmlResolver = null, DtdProcessing = DtdProcessing.Parse };
                    XmlSchema xmlSchema;
                    using (var xmlReader = XmlReader.Create(new StringReader(xsd.Contents), readerSettings))
                        xmlSchema = XmlSchema.Read(xmlReader, null);
                    FixSchemaIncludes(uriMapping, xmlSchema, new Uri(xsd.Location));
                    // This lookup finds a key, because CreateUriMapping added every schema entry
                    // with a non-empty location.
                    using (var streamWriter = new StreamWriter(uriMapping[xsd.Location]))
                        xmlSchema.Write(streamWriter);
                }
            }
        }

        /// <summary>
        /// Schemas are numbered from 1. The first located WSDL gets prefix.wsdl and later ones get
        /// prefix.1.wsdl, prefix.2.wsdl. Example: with prefix out/Svc, two located schemas and two
        /// located WSDLs map to Svc.1.xsd, Svc.2.xsd, Svc.wsdl and Svc.1.wsdl. A WSDL that shares a
        /// location with a schema replaces that schema's entry.
        /// </summary>
        private Dictionary<string, string> CreateUriMapping(IImportedWebService importedWebService, string filePathPrefix)
        {
            var ret = new Dictionary<string, string>();
            var counter = 0;

            foreach (var xsd in importedWebService.WsdlDescription.SchemaEntries)
            {
                if (!string.IsNullOrEmpty(xsd.Location))
                {
                    counter++;
                    var filePath = string.Format("{0}.{1}.xsd", filePathPrefix, counter);
                    ret[xsd.Location] = filePath;
                }
            }

            {
                var counter2 = 0;
                foreach (var wsdl in importedWebService.WsdlDescription.WsdlEntries)
                {
                    if (!string.IsNullOrEmpty(wsdl.Location))
                    {
                        string filePath;
                        filePath = counter2 == 0 ? string.Format("{0}.wsdl", filePathPrefix) : string.Format("{0}.{1}.wsdl", filePathPrefix, counter2);
                        ret[wsdl.Location] = filePath;
                        counter2++;
                    }
                }
                return ret;
            }
        }

        private void FixServiceDescriptionIncludes(Dictionary<string, string> uriMapping, ServiceDescription serviceDescription, Uri baseUri)
        {
            foreach (Import import in serviceDescription.Imports)
            {
                if (import.Location != null)
                {
                    // A relative location is resolved against the entry's own source URI, so the
                    // lookup uses the same absolute form as the map keys. For example, a base
                    // ending in /a/s.wsdl with location t.xsd gives .../a/t.xsd.
                    var absoluteLocation = new Uri(import.Location, UriKind.RelativeOrAbsolute);
                    if (!absoluteLocation.IsAbsoluteUri)
                        absoluteLocation = new Uri(baseUri, absoluteLocation);

                    // Only the file name is kept, because all output files sit in one directory.
                    // References not found in the map stay unchanged.
                    if (uriMapping.ContainsKey(absoluteLocation.ToString()))
                    {
                        var filePath = uriMapping[absoluteLocation.ToString()];
                        import.Location = Path.GetFileName(filePath);
                    }
                }
            }

            // Schemas embedded in the WSDL types section can include external schemas, so they are
            // rewritten against the same base URI.
            foreach (XmlSchema schema in serviceDescription.Types.Schemas)
            {
                FixSchemaIncludes(uriMapping, schema, baseUri);
            }
        }

        private void FixSchemaIncludes(Dictionary<string, string> uriMapping, XmlSchema schema, Uri baseUri)
        {
            foreach (XmlSchemaObject include in schema.Includes)
            {
                // The cast relies on Includes holding only include, import and redefine entries,
                // which all derive from XmlSchemaExternal.
                var external = (XmlSchemaExternal)include;
                if (external.SchemaLocation != null)
                {
                    var absoluteLocation = new Uri(external.SchemaLocation,
                                                   UriKind.RelativeOrAbsolute);
                    if (!absoluteLocation.IsAbsoluteUri)
                        absoluteLocation = new Uri(baseUri, absoluteLocation);

                    if (uriMapping.ContainsKey(absoluteLocation.ToString()))
                    {
                        var filePath = uriMapping[absoluteLocation.ToString()];
                        external.SchemaLocation = Path.GetFileName(filePath);
                    }
                }
            }
        }
    }
}
