/*
 * Rewrites the stored WSDL and XSD documents of a project so that they refer to each other by
 * file-name patterns containing the literal {identifier} token, not by their original URLs. For
 * imported web services, every entry is first given a localized location pattern. Each document
 * that has a location is then parsed, its imports and schema includes that resolve to another
 * stored entry are pointed at that entry's pattern, and the result is serialized into its
 * localized contents. Consumed app services get the location patterns too, but their WSDL contents
 * are only reserialized, with no reference rewriting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Description;
using System.Xml.Schema;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Initialize localized contents and locations
    /// </summary>
    public class ConvertLocalizedContentsAndLocation : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertLocalizedContentsAndLocation"; }
        }

        public override void Convert(IProject project)
        {
            foreach (IImportedWebService importedWebService in project.GetDocuments<IImportedWebService>(false, true).ToList())
            {
                IWsdlDescription wsdl = importedWebService.WsdlDescription;
                // This must run before BuildLocalizedContents, because rewritten references copy
                // LocalizedLocationFormat from the target entries, so those values must already be
                // assigned.
                BuildLocalizedLocation(wsdl.WsdlEntries, wsdl.SchemaEntries);
                BuildLocalizedContents(wsdl.WsdlEntries, wsdl.SchemaEntries);
            }

            foreach (IConsumedAppService importedWebService in project.GetDocuments<IConsumedAppService>(false, true).ToList())
            {
                IWsdlDescription wsdl = importedWebService.Msd.WsdlDescription;
                BuildLocalizedLocation(wsdl.WsdlEntries, wsdl.SchemaEntries);
                // App service WSDLs are reserialized without resolving imports, and every entry is
                // processed whether or not it has a location.
                BuildLocalizedContentsForAppService(wsdl.WsdlEntries);
            }
        }

        private static void BuildLocalizedContentsForAppService(IEnumerable<IWsdlEntry> wsdlEntries)
        {
            foreach (IWsdlEntry wsdlEntry in wsdlEntries)
            {
                // Each entry is parsed and written back through WsdlUtil.GetContents with its
                // references untouched; a malformed document makes Read throw and stops the
                // conversion.
                ServiceDescription serviceDescription = ServiceDescription.Read(new System.IO.StringReader(wsdlEntry.Contents));
                wsdlEntry.LocalizedContentsFormat = WsdlUtil.GetContents(serviceDescription);
            }
        }

        /// <summary>
        /// Only entries with a non-empty Location advance the numbering. Example: WSDL entries
        /// located at A, B and C become {identifier}.wsdl, {identifier}.1.wsdl and
        /// {identifier}.2.wsdl, while an entry without a location keeps {identifier}.wsdl.
        /// </summary>
        private static void BuildLocalizedLocation(IEnumerable<IWsdlEntry> wsdlEntries, IEnumerable<MxXmlSchemaEntry> schemaEntries)
        {
            int wsdlunamedIndex = 0;
            foreach (IWsdlEntry wsdlEntry in wsdlEntries)
            {
                wsdlEntry.LocalizedLocationFormat = "{identifier}.wsdl";
                if (!String.IsNullOrEmpty(wsdlEntry.Location))
                {
                    if (wsdlunamedIndex > 0) 
                    {
                        // The doubled braces escape String.Format, so the output keeps the literal
                        // {identifier} token.
                        wsdlEntry.LocalizedLocationFormat = String.Format("{{identifier}}.{0}.wsdl", wsdlunamedIndex);
                    }
                    wsdlunamedIndex++;
                }
            }

            // Schema numbering starts at 1, unlike WSDL numbering, so two located schemas get
            // {identifier}.1.xsd and {identifier}.2.xsd. Schemas without a location keep whatever
            // pattern they already had.
            int xsdUnamedIndex = 0;
            foreach (MxXmlSchemaEntry schemaEntry in schemaEntries)
            {
                if (!String.IsNullOrEmpty(schemaEntry.Location))
                {
                    xsdUnamedIndex++;
                    schemaEntry.LocalizedLocationFormat = String.Format("{{identifier}}.{0}.xsd", xsdUnamedIndex);
                }
            }
        }

        private static void BuildLocalizedContents(IList<IWsdlEntry> wsdlEntries, IList<MxXmlSchemaEntry> schemaEntries)
        {
            foreach (IWsdlEntry wsdl in wsdlEntries)
            {
                // Entries without a location are skipped here and get no localized contents.
                if (!String.IsNullOrEmpty(wsdl.Location))
                {
                    ServiceDescription sd = ServiceDescription.Read(new System.IO.StringReader(wsdl.Contents));
                    // The Uri(string) constructor needs an absolute location and throws
                    // UriFormatException otherwise; this URI is the base for resolving relative
                    // imports.
                    Uri serviceDescriptionBaseUri = new Uri(wsdl.Location);

                    LocalizedServiceDescriptionIncludes(sd, serviceDescriptionBaseUri, wsdlEntries, schemaEntries);

                    wsdl.LocalizedContentsFormat = WsdlUtil.GetContents(sd);
                }
            }

            foreach (MxXmlSchemaEntry schema in schemaEntries)
            {
                if (!String.IsNullOrEmpty(schema.Location))
                {
                    XmlSchema xmlSchema = XmlSchema.Read(new System.IO.StringReader(schema.Contents), null);
                    Uri schemaBaseUri = new Uri(schema.Location);

                    LocalizedSchemaIncludes(xmlSchema, schemaBaseUri, schemaEntries);

                    schema.LocalizedContentsFormat = XmlSchemaUtil.GetContents(xmlSchema);
                }
            }
        }

        private static void LocalizedServiceDescriptionIncludes(ServiceDescription serviceDescription, Uri baseUri, IList<IWsdlEntry> wsdlEntries, IList<MxXmlSchemaEntry> schemaEntries)
        {
            foreach (Import wsdlImport in serviceDescription.Imports)
            {
                if (wsdlImport.Location != null)
                {
                    Uri includeUri = new Uri(wsdlImport.Location, UriKind.RelativeOrAbsolute);
                    if (!includeUri.IsAbsoluteUri)
                    {
                        includeUri = new Uri(baseUri, includeUri);
                    }

                    // Matching is an exact string comparison with the resolved absolute URI, so an
                    // equivalent URL written differently does not match, and the import keeps its
                    // original location.
                    IWsdlEntry wsdlEntry = wsdlEntries.FirstOrDefault(e => e.Location == includeUri.ToString());
                    if (wsdlEntry != null)
                    {
                        wsdlImport.Location = wsdlEntry.LocalizedLocationFormat;
                    }
                    
                    // This lookup runs after the WSDL lookup, so if a WSDL entry and a schema
                    // entry share the URI, the schema pattern wins.
                    MxXmlSchemaEntry schemaEntry = schemaEntries.FirstOrDefault(e => e.Location == includeUri.ToString());
                    if (schemaEntry != null)
                    {
                        wsdlImport.Location = schemaEntry.LocalizedLocationFormat;
                    }
                }
            }

            // Inline schemas in the types section resolve their includes against the WSDL's own
            // location.
            foreach (XmlSchema xmlSchema in serviceDescription.Types.Schemas)
            {
                LocalizedSchemaIncludes(xmlSchema, baseUri, schemaEntries);
            }
        }

        private static void LocalizedSchemaIncludes(XmlSchema xmlSchema, Uri baseUri, IList<MxXmlSchemaEntry> schemaEntries)
        {
            // Includes holds includes, imports and redefines alike, and all of them are rewritten
            // the same way.
            foreach (XmlSchemaExternal include in xmlSchema.Includes.Cast<XmlSchemaExternal>())
            {
                if (include.SchemaLocation != null)
                {
                    Uri includeUri = new Uri(include.SchemaLocation, UriKind.RelativeOrAbsolute);
                    if (!includeUri.IsAbsoluteUri)
                    {
                        includeUri = new Uri(baseUri, includeUri);
                    }

                    MxXmlSchemaEntry entry = schemaEntries.FirstOrDefault(e => e.Location == includeUri.ToString());
                    if (entry != null)
                    {
                        include.SchemaLocation = entry.LocalizedLocationFormat;
                    }
                }
            }
        }
    }
}
