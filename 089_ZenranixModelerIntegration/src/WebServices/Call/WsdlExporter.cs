/*
 * Writes the stored WSDL and XSD documents of every imported web service in the project's
 * third-party modules into one directory. For each service, CreateUriMapping first assigns a
 * target file to every original document location. Each WSDL and schema is then parsed from its
 * stored text, its import and include references are rewritten to bare file names from that
 * mapping, and it is written out. The mapping has to exist before anything is written, because a
 * reference may point to a document that has not been exported yet. References whose resolved
 * address is not in the mapping are left as they were.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Projects;
using System.Web.Services.Description;
using System.Xml;
using System.Xml.Schema;

namespace Zenranix.Modeler.Integration.WebServices.Call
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
			// CreateDirectory also creates any missing parent folders.
			if (!Directory.Exists(wsdlsDir)) Directory.CreateDirectory(wsdlsDir);

			foreach (Module module in project.GetModules(ModuleCategory.ThirdParty))
			{
				foreach (ImportedWebService importedWebService in module.GetDocuments<ImportedWebService>())
				{
					ExportImportedServiceFiles(importedWebService, wsdlsDir);
				}
			}
		}

		private void ExportImportedServiceFiles(ImportedWebService importedWebService, string wsdlsDir)
		{
			// For module Shop and service Orders the prefix is Shop.Orders; the extensions .wsdl
			// or .N.xsd are added later.
			string fileName = string.Format("{0}.{1}", importedWebService.GetModule().Name, importedWebService.Name);
			string path = Path.Combine(wsdlsDir, fileName);
			Dictionary<string, string> uriMapping = CreateUriMapping(importedWebService, path);

			foreach (WsdlContents wsdlContents in importedWebService.Description.WsdlContentss)
			{
				ServiceDescription serviceDescription = ServiceDescription.Read(new StringReader(wsdlContents.Contents));

				string location;
				// CreateUriMapping maps every non-empty location, so the fallback to prefix.wsdl
				// is used for a WSDL stored without a location.
				if (string.IsNullOrEmpty(wsdlContents.Location) || !uriMapping.TryGetValue(wsdlContents.Location, out location))
				{
					location = path + ".wsdl";
				}

				if (!string.IsNullOrEmpty(wsdlContents.Location))
				{
					// Relative imports are resolved against this address, so it must be absolute;
					// new Uri throws UriFormatException otherwise.
					Uri wsdlLocation = new Uri(wsdlContents.Location);
					FixServiceDescriptionIncludes(uriMapping, serviceDescription, wsdlLocation);
				}

				serviceDescription.Write(location);
			}
			foreach (MxXmlSchemaContents xsd in importedWebService.Description.SchemaContentss)
			{
				// A schema without a location has no mapping entry and therefore no target file.
				if (string.IsNullOrEmpty(xsd.Location)) continue;
				// DTDs are parsed, but with XmlResolver null no external DTD or entity is fetched.
				XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
				XmlSchema schema = XmlSchema.Read(XmlReader.Create(new StringReader(xsd.Contents), settings), null);
				FixSchemaIncludes(uriMapping, schema, new Uri(xsd.Location));
				using (StreamWriter writer = new StreamWriter(uriMapping[xsd.Location]))
				{
					schema.Write(writer);
				}
			}
		}

		/// <summary>
		/// The prefix dir/Shop.Orders gives schemas dir/Shop.Orders.1.xsd, .2.xsd and so on, and
		/// WSDLs dir/Shop.Orders.wsdl, then .1.wsdl. Entries without a location are skipped and use
		/// no number. A location that is listed twice keeps the later file name.
		/// </summary>
		private Dictionary<string, string> CreateUriMapping(ImportedWebService importedWebService, string filePathPrefix)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();

			int index = 0;
			foreach (MxXmlSchemaContents schema in importedWebService.Description.SchemaContentss)
			{
				if (string.IsNullOrEmpty(schema.Location)) continue;
				index++;
				string fileName = string.Format("{0}.{1}.xsd", filePathPrefix, index);
				result[schema.Location] = fileName;
			}
			index = 0;
			foreach (WsdlContents contents in importedWebService.Description.WsdlContentss)
			{
				if (string.IsNullOrEmpty(contents.Location)) continue;
				string fileName = index == 0 ? string.Format("{0}.wsdl", filePathPrefix) : string.Format("{0}.{1}.wsdl", filePathPrefix, index);
				result[contents.Location] = fileName;
				index++;
			}
			return result;
		}

		/// <summary>
		/// Imports are resolved against the WSDL's own address, and inline schemas are handled with
		/// the same base.
		/// </summary>
		private void FixServiceDescriptionIncludes(Dictionary<string, string> uriMapping, ServiceDescription serviceDescription, Uri baseUri)
		{
			foreach (Import import in serviceDescription.Imports)
			{
				if (import.Location == null) continue;
				Uri includeUri = new Uri(import.Location, UriKind.RelativeOrAbsolute);
				if (!includeUri.IsAbsoluteUri)
				{
					includeUri = new Uri(baseUri, includeUri);
				}
				// Matching is by string, so a stored location must equal the resolved URI's
				// ToString form.
				if (uriMapping.ContainsKey(includeUri.ToString()))
				{
					string location = uriMapping[includeUri.ToString()];
					import.Location = Path.GetFileName(location);
				}
			}
			foreach (XmlSchema schema in serviceDescription.Types.Schemas)
			{
				FixSchemaIncludes(uriMapping, schema, baseUri);
			}
		}

		private void FixSchemaIncludes(Dictionary<string, string> uriMapping, XmlSchema schema, Uri baseUri)
		{
			foreach (XmlSchemaObject includeOrRedefine in schema.Includes)
			{
				// Includes holds only include, import and redefine objects, and all three derive
				// from XmlSchemaExternal.
				XmlSchemaExternal external = (XmlSchemaExternal) includeOrRedefine;
				if (external.SchemaLocation == null) continue;
				Uri include = new Uri(external.SchemaLocation, UriKind.RelativeOrAbsolute);
				if (!include.IsAbsoluteUri)
				{
					include = new Uri(baseUri, include);
				}
				if (uriMapping.ContainsKey(include.ToString()))
				{
					string loc = uriMapping[include.ToString()];
					// Only the bare name is kept, for example Shop.Orders.1.xsd, because all
					// exported files sit in the same directory.
					external.SchemaLocation = Path.GetFileName(loc);
				}
			}
		}
	}
}
