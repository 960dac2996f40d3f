/*
 * Holds one WSDL service inside a WsdlDescription: its name, documentation, port name, SOAP
 * address location and version, an optional location constant, and the operations of its bound
 * port type. Create makes an empty instance and fills it through BuildContents from the parsed
 * ServiceDescriptionCollection; problems found there are appended to the caller's messages list
 * instead of being thrown. State is stored through the ModelProperty members. When a stored model
 * has an empty port name, Convert looks the port up again in the root service description, and
 * Check reports a location constant whose data type is not String.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Web.Services.Description;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.WebServices
{
	[FocusObject]
	[UIName("Service")]
	[ModelClass("WebServices", "ServiceInfo")]
	public class ServiceInfo : DocumentObject<WsdlDescription>, IHasUsages
	{
		/// <summary>
		/// A single static image shared by every instance.
		/// </summary>
		private static readonly Image serviceIcon = Resources.WsdlFile; // this IS a service, not FOR a service (since v3 compliance)

		private string name;
		private string documentation;
		private string portName;
		private string location;
		private SoapVersion soapVersion;

		/// <summary>
		/// Null when no constant overrides Location.
		/// </summary>
		private ConstantIdentifier locationConstantId;

		private readonly List<OperationInfo> operations;

		internal ServiceInfo(WsdlDescription wsdlInfo)
			: base(wsdlInfo)
		{
			// Strings start empty and the version starts at Soap11, so an instance that is never
			// filled still has these defaults.
			name = "";
			documentation = "";
			portName = "";
			location = "";
			soapVersion = SoapVersion.Soap11;

			locationConstantId = null;
			operations = new List<OperationInfo>();
		}

		public static ServiceInfo Create(WsdlDescription container, ServiceDescriptionCollection sdCollection,
			Service service, string portName, string soapAddressBindingLocation, SoapVersion soapVersion,
			Binding binding, SoapStyle defaultStyle, WsdlImports imports, List<string> messages)
		{
			ServiceInfo serviceInfo = new ServiceInfo(container);
			serviceInfo.BuildContents(sdCollection, service, portName, soapAddressBindingLocation, soapVersion, binding,
				defaultStyle, imports, messages);
			return serviceInfo;
		}

		private void BuildContents(ServiceDescriptionCollection sdCollection, Service service, string portName,
			string soapAddressBindingLocation, SoapVersion soapVersion, Binding binding, SoapStyle defaultStyle,
			WsdlImports imports, List<string> messages)
		{
			name = service.Name;
			documentation = service.Documentation;
			this.portName = portName;
			location = soapAddressBindingLocation;
			this.soapVersion = soapVersion;

			// binding.Type names the port type; if it cannot be found, the message is recorded and
			// the service is kept with its name and location but no operations.
			PortType portType = sdCollection.FindPortType(binding.Type);
			if (portType == null)
			{
				messages.Add(String.Format("Port type '{0}' does not exist.", binding.Type.Name));
				return;
			}
			foreach (Operation operation in portType.Operations)
			{
				OperationInfo operationInfo = OperationInfo.Create(this, sdCollection, operation, binding, defaultStyle,
					imports, messages);
				// Operations for which OperationInfo.Create returns null are left out.
				if (operationInfo != null)
					operations.Add(operationInfo);
			}
		}

		[ModelProperty("Name")]
		public string Name
		{
			get { return name; }
			internal set { name = value; }
		}

		[ModelProperty("Documentation", RetentionType.FullTextSearchable)]
		public string Documentation
		{
			get { return documentation; }
			internal set { documentation = value; }
		}

		[ModelProperty("PortName")]
		public string PortName
		{
			get { return portName; }
			internal set { portName = value; }
		}

		/// <summary>
		/// Returns the hard coded soap location string defined in the soap:address binding element.
		/// This string may be overridden by a location constant (requires extensions).
		/// </summary>
		[ModelProperty("Location")]
		public string Location
		{
			get { return location; }
			internal set { location = value; }
		}

		/// <summary>
		/// Determines which SOAP version this web service uses (default: Soap11)
		/// </summary>
		[ModelProperty("SoapVersion")]
		public SoapVersion SoapVersion
		{
			get { return soapVersion; }
			internal set { soapVersion = value; }
		}

		public Constant LocationConstant
		{
			get { return IdentifierUtil.ApplyResolve(LocationConstantId, this); }
			// Only the identifier is stored, so the constant is resolved again on each read.
			set { LocationConstantId = value.Apply(v => v.Identifier); }
		}

		[ModelProperty("LocationConstant")]
		public ConstantIdentifier LocationConstantId
		{
			get { return locationConstantId; }
			set { locationConstantId = value; }
		}

		[ModelProperty("Operations")]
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
			// Exact, case-sensitive match on the name; returns the first match or null.
			return operations.Find(o => o.Name == operationName);
		}


		void IHasUsages.CollectUsages(UsagesInfo usages)
		{
			usages.AddUsage(this, locationConstantId, "");
		}

		internal void Check(Problems problems)
		{
			// Runs only when a constant is set; the error is attached to both the constant and
			// this service.
			if (LocationConstantId != null)
			{
				Constant constant = IdentifierUtil.Resolve(LocationConstantId, this);
				if (constant.DataType.Kind != DataTypeKind.String)
				{
					problems.AddError("{0}, which is used for the location of {1}, is not of type String.",
						Description.TypeAndName(constant, false, true),
						Description.TypeAndName(this, true, true)).At(constant).At(this);
				}
			}
		}

		/// <summary>
		/// Sets the portName that has been set to the model by a previous version of Studio/Modeler
		/// or any external program which has used the metamodel to communicate information, by trying
		/// to magically resolve the name of the port. Which might fail off-course, but will only do so
		/// in rare situations.
		/// </summary>
		protected override bool Convert()
		{
			// Returns true whenever the port name was empty, even if no SOAP port was found and it
			// stays empty; a model that already has a port name is left unchanged.
			if (portName == "")
			{
				ServiceDescription serviceDescription = Container.GetRootServiceDescription();
				if (serviceDescription != null)
				{
					// Looks the service up by this object's stored name.
					Service service = serviceDescription.Services[Name];
					if (service != null)
					{
						SoapAddressBinding soapAddressBinding;
						// FindSoapPort also returns the address binding, which is not needed here.
						Port soapPort = WsdlDescription.FindSoapPort(service, out soapAddressBinding);
						if (soapPort != null)
                            portName = soapPort.Name;
					}
				}
				return true;
			}
			return false;
		}
	}
}
