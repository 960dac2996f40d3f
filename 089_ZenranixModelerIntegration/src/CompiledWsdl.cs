using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Description;
using System.Xml;
using System.Xml.Schema;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// A WSDL with everything it imports: the service descriptions (the one fetched from the
    /// requested address first) and the compiled set of schemas they use.
    /// </summary>
    public class CompiledWsdl
    {
        private readonly XmlSchemaSet schemaSet;

        public CompiledWsdl(ServiceDescriptionCollection serviceDescriptionCollection, XmlSchemaSet schemaSet)
        {
            ServiceDescriptionCollection = serviceDescriptionCollection;
            this.schemaSet = schemaSet;
        }

        public ServiceDescriptionCollection ServiceDescriptionCollection { get; }

        /// <summary>
        /// The description fetched from the requested address, or null when there is none.
        /// </summary>
        public ServiceDescription RootServiceDescription => ServiceDescriptions.FirstOrDefault();

        public IEnumerable<ServiceDescription> ServiceDescriptions => ServiceDescriptionCollection.Cast<ServiceDescription>();

        public IEnumerable<XmlSchema> Schemas => schemaSet.Schemas().Cast<XmlSchema>();

        /// <summary>
        /// Returns null when no global element has that name.
        /// </summary>
        public XmlSchemaElement FindElement(XmlQualifiedName qname)
        {
            return schemaSet.GlobalElements[qname] as XmlSchemaElement;
        }

        /// <summary>
        /// Returns null when no global type has that name.
        /// </summary>
        public XmlSchemaType FindType(XmlQualifiedName qname)
        {
            return schemaSet.GlobalTypes[qname] as XmlSchemaType;
        }

        /// <summary>
        /// Every service with its SOAP ports (SOAP 1.1 or 1.2 address); ports of other bindings
        /// are left out, and so are services without a SOAP port.
        /// </summary>
        public IList<ServicePortInfo> GetServicePortInfos()
        {
            var result = new List<ServicePortInfo>();
            foreach (var serviceDescription in ServiceDescriptions)
            {
                foreach (Service service in serviceDescription.Services)
                {
                    var portInfos = new List<PortInfo>();
                    foreach (Port port in service.Ports)
                    {
                        var soap12Address = port.Extensions.OfType<Soap12AddressBinding>().FirstOrDefault();
                        if (soap12Address != null)
                        {
                            portInfos.Add(new PortInfo(port, soap12Address, SoapVersion.Soap12));
                            continue;
                        }
                        var soapAddress = port.Extensions.OfType<SoapAddressBinding>().FirstOrDefault();
                        if (soapAddress != null)
                        {
                            portInfos.Add(new PortInfo(port, soapAddress, SoapVersion.Soap11));
                        }
                    }
                    if (portInfos.Count > 0)
                    {
                        result.Add(new ServicePortInfo(service, portInfos));
                    }
                }
            }
            return result;
        }
    }
}
