/*
 * Turns a compiled WSDL into a WsdlDescription model. It makes one service per chosen port whose
 * binding is SOAP over HTTP, plus a stored copy of every WSDL document and XML schema. Each stored
 * copy gets a local file-name pattern and rewritten contents whose imports point at those local
 * names. Binding problems are added to messages and skip only that service; an XmlSchemaException
 * aborts the whole build with a failure result. When an older description is given, location
 * constants carry over to services with the same name. The steps run in a fixed order: entries are
 * added first, then locations are computed, then contents, because the rewritten contents use the
 * computed location formats.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Services.Description;
using System.Xml.Schema;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Integration
{
  public static class WsdlDescriptionBuilder
  {
    public static Result<IWsdlDescription> BuildDescription(IDocumentObject container, CompiledWsdl compiledWsdl, IEnumerable<ServicePortInfo> servicePortInfos, IWsdlDescription oldWsdlDescription = null, IList<string> messages = null)
    {
      // Callers that pass null get a local list, and its messages are lost.
      messages ??= new List<string>();
      IWsdlDescription wsdlDescription = new WsdlDescription(container);
      try
      {
        BuildContents(wsdlDescription, compiledWsdl, servicePortInfos, messages);
      }
      catch (XmlSchemaException ex)
      {
        return Result.Failure<IWsdlDescription>(ex);
      }
      // Set only once building has succeeded.
      wsdlDescription.ImportsHaveLocations = true;
      if (oldWsdlDescription != null)
      {
        // Services are matched by name. Old services with no match in the new description pass on
        // nothing.
        foreach (IServiceInfo oldService in oldWsdlDescription.Services)
        {
          IServiceInfo newService = wsdlDescription.FindService(oldService.Name);
          if (newService != null)
          {
            UndoManager.JustDo(newService, () => newService.LocationConstantId = oldService.LocationConstantId);
          }
        }
      }
      return Result.Success(wsdlDescription);
    }

    private static void BuildContents(IWsdlDescription wsdlDescription, CompiledWsdl compiledWsdl, IEnumerable<ServicePortInfo> servicePortInfos, IList<string> messages)
    {
      // Null when the compiled WSDL has no root service description.
      wsdlDescription.TargetNamespace = compiledWsdl.RootServiceDescription?.TargetNamespace;
      var serviceDescriptionCollection = compiledWsdl.ServiceDescriptionCollection;
      foreach (var servicePortInfo in servicePortInfos)
      {
        var service = servicePortInfo.Service;
        var portInfo = servicePortInfo.SelectedPortInfo;
        var binding = ServiceDescriptionCollectionUtil.FindBinding(serviceDescriptionCollection, portInfo.Port.Binding);
        if (binding == null)
        {
          messages.Add("SOAP binding '" + portInfo.Port.Binding.Name + "' does not exist.");
          continue;
        }

        // If a binding carries several SOAP binding extensions, the last one is used.
        var soapBinding = binding.Extensions.OfType<SoapBinding>().LastOrDefault();
        if (soapBinding == null)
        {
          messages.Add("SOAP binding element is required in binding '" + binding.Name + "'.");
          continue;
        }

        // Any style other than Rpc, including an unset style, is treated as Document.
        var style = soapBinding.Style == SoapBindingStyle.Rpc
          ? SoapStyle.Rpc
          : SoapStyle.Document;

        // An empty transport gets its own message; any other value that is not the exact
        // SOAP-over-HTTP URI fails the next check.
        if (soapBinding.Transport == "")
        {
          messages.Add("Transport attribute is required at SOAP binding inside binding '" + binding.Name + "'.");
          continue;
        }

        // This is an exact, case-sensitive string comparison.
        if (soapBinding.Transport != "http://schemas.xmlsoap.org/soap/http")
        {
          messages.Add($"Unexpected transport '{soapBinding.Transport}' in SOAP binding inside binding '{binding.Name}'. Only SOAP over HTTP is supported.");
          continue;
        }

        var serviceInfo = BuildServiceInfo(wsdlDescription, serviceDescriptionCollection, service, portInfo, binding, style, compiledWsdl, messages);
        wsdlDescription.AddService(serviceInfo);
      }

      // Process wsdl includes
      foreach (var current in compiledWsdl.ServiceDescriptions)
      {
        // Every service description is stored with its retrieval URL and serialized text, whether
        // or not a service was built from it.
        WsdlEntry wsdlEntry = new WsdlEntry(wsdlDescription)
        {
          Location = current.RetrievalUrl,
          Contents = WsdlUtil.GetContents(current)
        };
        wsdlDescription.AddWsdlEntry(wsdlEntry);
      }

      // Process xsd imports and xsd includes
      List<Uri> seenIncludes = new List<Uri>();
      foreach (XmlSchema current2 in compiledWsdl.Schemas)
      {
        // A schema's own SourceUri serves as its fallback location.
        AddSchema(wsdlDescription, current2.SourceUri, current2, seenIncludes);
      }
      SchemaImporter schemaImporter = new SchemaImporter();
      // Relative schema locations are taken against the root WSDL entry's location, which may be
      // null.
      schemaImporter.ImportSchemas(wsdlDescription.SchemaEntries, wsdlDescription.RootWsdlEntry?.Location);
      messages.AddRange(schemaImporter.Messages);

      // Build localized locations
      BuildLocalizedLocation(wsdlDescription.WsdlEntries, wsdlDescription.SchemaEntries);
      // Build localized contents
      BuildLocalizedContents(wsdlDescription.WsdlEntries, wsdlDescription.SchemaEntries);
    }

    private static void AddSchema(IWsdlDescription wsdlDescription, string location, XmlSchema schema, List<Uri> seenIncludes)
    {
      // Schemas without a SourceUri skip the duplicate check, so they can be added more than once.
      if (!string.IsNullOrEmpty(schema.SourceUri))
      {
        Uri sourceUri = new Uri(schema.SourceUri);
        if (seenIncludes.Contains(sourceUri))
        {
          return;
        }
        seenIncludes.Add(sourceUri);
      }
      MxXmlSchemaEntry mxXmlSchemaEntry = new MxXmlSchemaEntry(wsdlDescription, schema);
      // An entry that has no location of its own gets the one passed in, which for includes is the
      // raw SchemaLocation and may be relative.
      if (string.IsNullOrEmpty(mxXmlSchemaEntry.Location))
      {
        mxXmlSchemaEntry.Location = location;
      }
      wsdlDescription.AddSchemaEntry(mxXmlSchemaEntry);
      // Recurses depth-first into includes; the shared seen list stops include cycles between
      // schemas that have a SourceUri.
      foreach (XmlSchemaInclude include in schema.Includes.OfType<XmlSchemaInclude>())
      {
        AddSchema(wsdlDescription, include.SchemaLocation, include.Schema, seenIncludes);
      }
    }

    private static IServiceInfo BuildServiceInfo(IWsdlDescription container, ServiceDescriptionCollection sdCollection, Service service, PortInfo portInfo, Binding binding, SoapStyle defaultStyle, CompiledWsdl compiledWsdl, IList<string> messages)
    {
      // Looked up before the service is built. A missing port type still returns a service, with
      // no operations, and that service is added.
      var portType = ServiceDescriptionCollectionUtil.FindPortType(sdCollection, binding.Type);
      var serviceInfo = new ServiceInfo(container)
      {
        Name = service.Name,
        Documentation = service.Documentation,
        PortName = portInfo.Port.Name,
        Location = portInfo.SoapAddressBinding.Location,
        SoapVersion = portInfo.SoapVersion
      };
      // Only local fragment references such as "#P1" are followed; they are compared against the
      // Id of the root description's Policy element.
      string policyReferenceValue = binding.Extensions.Find("PolicyReference", "http://schemas.xmlsoap.org/ws/2004/09/policy")?.Attributes.GetNamedItem("URI")?.Value;
      if (policyReferenceValue is { } policyReference && policyReference.StartsWith("#"))
      {
        var policyElement = compiledWsdl.RootServiceDescription.Extensions.Find("Policy", "http://schemas.xmlsoap.org/ws/2004/09/policy");
        string policyId = policyElement?.GetAttribute("Id", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
        // The Id is compared case-sensitively without the leading "#". For example, a URI of "#P1"
        // matches Id "P1", and addressing is then on if the policy contains a UsingAddressing
        // element.
        if (policyId != null && policyId.Equals(policyReference[1..]))
        {
          serviceInfo.UsingAddressing = policyElement.GetElementsByTagName("UsingAddressing", "http://www.w3.org/2006/05/addressing/wsdl").Count > 0;
        }
      }
     
      if (portType == null)
      {
        messages.Add("Port type '" + binding.Type.Name + "' does not exist.");
        return serviceInfo;
      }
      // Operations for which the builder returns null are left out.
      foreach (Operation operation in portType.Operations)
      {
        var operationInfo = OperationInfoBuilder.Create(serviceInfo, sdCollection, operation, binding, defaultStyle, compiledWsdl, messages);
        if (operationInfo != null)
        {
          serviceInfo.AddOperation(operationInfo);
        }
      }
      return serviceInfo;
    }

    private static void BuildLocalizedLocation(IEnumerable<IWsdlEntry> wsdlEntries, IEnumerable<MxXmlSchemaEntry> schemaEntries)
    {
      // WSDL entries with a location are numbered from zero, and the first one keeps the plain
      // name. For locations [a, "", b], a gets "{identifier}.wsdl", the empty one also keeps
      // "{identifier}.wsdl", and b gets "{identifier}.1.wsdl".
      int locationCount = 0;
      foreach (IWsdlEntry current in wsdlEntries)
      {
        current.LocalizedLocationFormat = "{identifier}.wsdl";
        if (!string.IsNullOrEmpty(current.Location))
        {
          if (locationCount > 0)
          {
            current.LocalizedLocationFormat = $"{{identifier}}.{locationCount}.wsdl";
          }
          locationCount++;
        }
      }
      // Schemas are numbered from 1: "{identifier}.1.xsd", "{identifier}.2.xsd" and so on. Schemas
      // without a location get no format. The doubled braces keep "{identifier}" literal.
      int locationCount2 = 0;
      foreach (MxXmlSchemaEntry current2 in schemaEntries)
      {
        if (!string.IsNullOrEmpty(current2.Location))
        {
          locationCount2++;
          current2.LocalizedLocationFormat = $"{{identifier}}.{locationCount2}.xsd";
        }
      }
    }

    /// <summary>
    /// Entries without a location are skipped. Each of the others is parsed again from Contents,
    /// its references are rewritten and the result is serialized into LocalizedContentsFormat,
    /// leaving Contents unchanged.
    /// </summary>
    private static void BuildLocalizedContents(IList<IWsdlEntry> wsdlEntries, IList<MxXmlSchemaEntry> schemaEntries)
    {
      foreach (IWsdlEntry current in wsdlEntries)
      {
        if (!string.IsNullOrEmpty(current.Location))
        {
          ServiceDescription serviceDescription = ServiceDescription.Read(new StringReader(current.Contents));
          // The Uri(string) constructor throws UriFormatException for a relative location, so
          // stored locations must be absolute.
          var baseUri = new Uri(current.Location);
          LocalizedServiceDescriptionIncludes(serviceDescription, baseUri, wsdlEntries, schemaEntries);
          current.LocalizedContentsFormat = WsdlUtil.GetContents(serviceDescription);
        }
      }
      foreach (MxXmlSchemaEntry current2 in schemaEntries)
      {
        if (!string.IsNullOrEmpty(current2.Location))
        {
          var xmlSchema = XmlSchema.Read(new StringReader(current2.Contents), null);
          var baseUri = new Uri(current2.Location);
          LocalizedSchemaIncludes(xmlSchema, baseUri, schemaEntries);
          current2.LocalizedContentsFormat = XmlSchemaUtil.GetContents(xmlSchema);
        }
      }
    }

    private static void LocalizedServiceDescriptionIncludes(ServiceDescription serviceDescription, Uri baseUri, IList<IWsdlEntry> wsdlEntries, IList<MxXmlSchemaEntry> schemaEntries)
    {
      foreach (Import import in serviceDescription.Imports)
      {
        if (import.Location != null)
        {
          // Relative import locations are resolved against the entry's own location, so they can
          // be compared by string with the stored absolute locations.
          Uri includeUri = new Uri(import.Location, UriKind.RelativeOrAbsolute);
          if (!includeUri.IsAbsoluteUri)
          {
            includeUri = new Uri(baseUri, includeUri);
          }
          IWsdlEntry matchingWsdlEntry = wsdlEntries.FirstOrDefault(e => e.Location == includeUri.ToString());
          if (matchingWsdlEntry != null)
          {
            import.Location = matchingWsdlEntry.LocalizedLocationFormat;
          }
          // If a WSDL entry and a schema entry both match, the schema's name wins because it is
          // assigned second.
          MxXmlSchemaEntry matchingSchemaEntry = schemaEntries.FirstOrDefault(e => e.Location == includeUri.ToString());
          if (matchingSchemaEntry != null)
          {
            import.Location = matchingSchemaEntry.LocalizedLocationFormat;
          }
        }
      }
      // Schemas embedded in the types section have their includes rewritten as well.
      foreach (object item in serviceDescription.Types.Schemas)
      {
        XmlSchema schema = (XmlSchema)item;
        LocalizedSchemaIncludes(schema, baseUri, schemaEntries);
      }
    }

    private static void LocalizedSchemaIncludes(XmlSchema xmlSchema, Uri baseUri, IList<MxXmlSchemaEntry> schemaEntries)
    {
      // Includes, imports and redefines are all rewritten. References with no matching stored
      // schema keep their original location.
      foreach (XmlSchemaExternal external in xmlSchema.Includes.Cast<XmlSchemaExternal>())
      {
        if (external.SchemaLocation != null)
        {
          Uri includeUri = new Uri(external.SchemaLocation, UriKind.RelativeOrAbsolute);
          if (!includeUri.IsAbsoluteUri)
          {
            includeUri = new Uri(baseUri, includeUri);
          }
          MxXmlSchemaEntry matchingEntry = schemaEntries.FirstOrDefault(e => e.Location == includeUri.ToString());
          if (matchingEntry != null)
          {
            external.SchemaLocation = matchingEntry.LocalizedLocationFormat;
          }
        }
      }
    }
  }
}
