/*
 * Persisted model of one WSDL service endpoint: its name, documentation, port name, address, SOAP
 * version, optional location constant and operations. Create copies the service and port data and
 * then turns each operation of the binding's port type into an OperationInfo. Any operation for
 * which OperationInfo.Create returns null is skipped. Problems found while building are appended
 * to the caller's messages list rather than thrown. Check and CollectUsages deal with the location
 * constant, and Convert fills an empty port name from the root WSDL.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.Services.Description;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.WebServices.Call
{
	[ModelClass("WebServices", "ServiceInfo")]
	[UIName("Service")]
	[FocusObject]
	public class ServiceInfo : DocumentObject<WsdlDescription>
	{
        /// <summary>
        /// Static, so one image is shared by every service instance.
        /// </summary>
        private static readonly Image serviceIcon = Resources.WsdlFile;
        private string name;
		private string documentation;
        private string portName;
		private string location;
		private Constants.ConstantIdentifier locationConstantId;
		private SoapVersion soapVersion;
		private readonly List<OperationInfo> operations;

		/// <summary>
		/// Defaults are empty strings, SOAP 1.1 and no location constant; BuildContents overwrites
		/// the copied fields when Create is used.
		/// </summary>
		internal ServiceInfo(WsdlDescription wsdlInfo) : base(wsdlInfo)
		{
		    this.name = "";
			this.documentation = "";
            this.portName = "";
			this.location = "";
			this.soapVersion = SoapVersion.Soap11;
			this.locationConstantId = null;
			this.operations = new List<OperationInfo>();
		}

        public static ServiceInfo Create(WsdlDescription container, ServiceDescriptionCollection sdCollection, Service service, string portName,
			string soapAddressBindingLocation, SoapVersion soapVersion, Binding binding, SoapStyle defaultStyle, WsdlImports imports, List<string> messages)
		{
			ServiceInfo serviceInfo = new ServiceInfo(container);
			serviceInfo.BuildContents(sdCollection, service, portName, soapAddressBindingLocation, soapVersion, binding, defaultStyle, imports, messages);
		    return serviceInfo;
		}

        private void BuildContents(ServiceDescriptionCollection sdCollection, Service service, string portName,
			string soapAddressBindingLocation, SoapVersion soapVersion, Binding binding, SoapStyle defaultStyle, WsdlImports imports, List<string> messages)
		{
			this.name = service.Name;
			this.documentation = service.Documentation;
            this.portName = portName;
			this.location = soapAddressBindingLocation;
			this.soapVersion = soapVersion;
			// Operations are read only from the port type the binding names; a port type missing
			// from sdCollection is reported and leaves the service without operations.
			PortType portType = sdCollection.FindPortType(binding.Type);
			if (portType == null)
			{
				messages.Add(String.Format("Port type '{0}' does not exist.", binding.Type.Name));
				return;
			}
			// Operations keep the port type's order.
			foreach (Operation operation in portType.Operations)
			{
                OperationInfo info = OperationInfo.Create(this, sdCollection, operation, binding, defaultStyle, imports, messages);
				if (info != null)
				{
					operations.Add(info);
				}
			}
		}

		[ModelProperty("Name", RetentionType.Index)]
		public string Name
		{
			get { return name; }
			internal set { name = value; }
		}

		[ModelProperty("Documentation", RetentionType.Document)]
		public string Documentation
		{
			get { return documentation; }
			internal set { documentation = value; }
		}

        [ModelProperty("PortName", RetentionType.Index)]
        public string PortName
		{
            get { return portName; }
            internal set { portName = value; }
		}

		[ModelProperty("Location", RetentionType.Index)]
		public string Location
		{
			get { return location; }
			internal set { location = value; }
		}

		[ModelProperty("SoapVersion", RetentionType.Index)]
		public SoapVersion SoapVersion
		{
			get { return soapVersion; }
			internal set { soapVersion = value; }
		}

		/// <summary>
		/// Only the identifier is stored; the constant itself is resolved again on every read.
		/// </summary>
		public Constant LocationConstant
		{
			get { return LocationConstantId.ApplyResolve(this); }
			set { LocationConstantId = value.Apply(v => v.Identifier); }
		}

		[ModelProperty("LocationConstant", RetentionType.Index)]
		public ConstantIdentifier LocationConstantId
		{
			get { return locationConstantId; }
			set { locationConstantId = value; }
		}

		[ModelProperty("Operations", RetentionType.Index)]
		internal List<OperationInfo> DbOperations
		{
			get { return operations; }
		}

        public Image Image
        {
            get { return serviceIcon; }
        }

		public ReadOnlyList<OperationInfo> Operations
		{
			get { return operations.ReadOnly(); }
		}

		public OperationInfo FindOperation(string operationName)
		{
			// Returns the first operation whose name matches exactly, or null when none does.
			return operations.Find(o => o.Name == operationName);
		}

        internal void CollectUsages(Usages usages)
		{
			usages.AddUsage(this, LocationConstantId, "");
		}

		internal void Check(Problems problems)
		{
			// An error is raised only when the identifier resolves to a constant whose data type
			// is not String; an identifier that does not resolve is not reported here.
			if (LocationConstantId != null)
			{
				Constant c = LocationConstantId.Resolve(this);
				if (c != null && c.DataType.Kind != Common.DataTypeKind.StringType)
				{
					problems.AddError("{0}, which is used for the location of {1}, is not of type String.", Description.TypeAndName(c, false, true), Description.TypeAndName(this, true, true)).At(c).At(this);
				}
			}
		}

        protected override bool Convert()
        {
            // Only an object with an empty port name is converted: the service is found in the
            // root WSDL by Name, and the name of the port found by FindSoapPort is copied.
            if (portName == "")
            {
                ServiceDescription wsdl = Container.GetRootServiceDescription();
                if (wsdl != null)
                {
                    Service service = wsdl.Services[Name];
                    if (service != null)
                    {
                        SoapAddressBinding sab;
                        Port port = WsdlDescription.FindSoapPort(service, out sab);
                        if (port != null)
                        {
                            this.portName = port.Name;
                        }
                    }
                }
                // True as soon as conversion ran, even if no WSDL, service or port was found and
                // portName stays empty; false means there was nothing to convert.
                return true;
            }
            return false;
        }
    }
}
