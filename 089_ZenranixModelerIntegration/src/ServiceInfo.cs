/*
 * Holds one consumed web service from a WSDL description: its name, documentation, port, location,
 * SOAP version, addressing flag, an optional constant supplying the location, and the operations
 * it owns. The location constant identifier and the addressing flag are kept in UndoAware wrappers
 * bound to this object, while the other settings are plain fields. Operations are added through
 * AddOperation and read through Operations or FindOperation. Check validates the location
 * constant's data type, and both usage collectors report that constant's identifier to the
 * callback.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Represents the information of a service that can be consumed as described by a WSDL.
    ///
    /// See http://www.w3.org/TR/wsdl#_services
    /// </summary>
    [UINameAttribute("Service")]
    [SelectableElement]
    [ModelClass("WebServices", "ServiceInfoImpl", SdkName = "WebServices$ServiceInfo")]
	public sealed class ServiceInfo : DocumentObject<IWsdlDescription>, IServiceInfo, IHasUsages
	{
		/// <summary>
		/// New services start with empty strings for every text setting, SOAP 1.1 and addressing
		/// off, as the constructor applies.
		/// </summary>
		public const string DEFAULT_NAME = "";
		public const string DEFAULT_DOCUMENTATION = "";
		public const string DEFAULT_PORT_NAME = "";
		public const string DEFAULT_LOCATION = "";
		public const SoapVersion DEFAULT_SOAP_VERSION = SoapVersion.Soap11;
		public const bool DEFAULT_USING_ADDRESSING = false;

		private string name;
		private string documentation;
		private string portName;
		private string location;
		private SoapVersion soapVersion;

		/// <summary>
		/// Stores only the identifier of the location constant and starts at null, meaning no
		/// constant is used.
		/// </summary>
		private readonly UndoAware<ConstantIdentifier> _locationConstantId;
		public IConstant LocationConstant
		{
			// Resolves the stored identifier against this object on every read; assigning null
			// stores a null identifier and so clears the constant.
			get => LocationConstantId.Resolve(this);
			set => LocationConstantId = value?.Identifier;
		}

		private readonly IList<IOperationInfo> operations;

		private readonly UndoAware<bool> _usingAddressing;

		public ServiceInfo(IWsdlDescription container) : base(container)
		{
			this.name = DEFAULT_NAME;
			this.documentation = DEFAULT_DOCUMENTATION;
			this.portName = DEFAULT_PORT_NAME;
			this.location = DEFAULT_LOCATION;
			this.soapVersion = DEFAULT_SOAP_VERSION;

			this._locationConstantId = new UndoAware<ConstantIdentifier>(this, null);

			this.operations = new List<IOperationInfo>();

			this._usingAddressing = new UndoAware<bool>(this, DEFAULT_USING_ADDRESSING);
		}

		/// <summary>
		/// Adds and takes ownership of the given operation.
		/// </summary>
		public void AddOperation(IOperationInfo operationInfo)
		{
			// Adds through the private OperationsStorage property, which returns this same list.
			OperationsStorage.Add(operationInfo);
		}

		public ReadOnlyList<IOperationInfo> Operations
		{
			get
			{
				// Callers get the list through ReadOnly(), so AddOperation is the way to change
				// it.
				return this.operations.ReadOnly();
			}
		}

		public IOperationInfo FindOperation(string operationName)
		{
			// Uses ordinal, case-sensitive comparison and returns null when no operation has that
			// name; with duplicate names the earliest added wins.
			return operations.FirstOrDefault(o => o.Name == operationName);
		}

	    /// <summary>
	    /// Reached when the object is used through IHasUsages; it reports the identifier with an
	    /// empty description, whereas the public CollectUsages passes "Location constant".
	    /// </summary>
	    void IHasUsages.CollectUsages(AddUsageCallback addUsage)
	    {
	        addUsage(this, LocationConstantId, "", null, null, true, false);
	    }

	    public void Check(IProblems problems)
		{
            // With no location constant there is nothing to validate.
            if (this.LocationConstantId == null) return;
		    // A constant whose data type is not String yields error CE0180, attached both to the
		    // constant and to this service.
		    if (this.LocationConstant.DataType.Kind != DataTypeKind.String)
		    {
                problems.AddError(ProblemDescriptions.CE0180__WHICH_USED_FOR_LOCATION_OF_NOT_OF_TYPE_STRING(this.LocationConstant.TypeAndName(false, true), this.TypeAndName(true, true))).At(this.LocationConstant).At(this);
            }
		}

        [ModelProperty("Name", RetentionType.NoPrefetch, SdkName = "name")]
        public string Name { 
			get => name;
			set => name = value; }

        [ModelProperty("Documentation", RetentionType.Partial, SdkName = "documentation")]
        public string Documentation { 
			get => documentation;
			set => documentation = value; }

        [ModelProperty("PortName", RetentionType.NoPrefetch, SdkName = "portName")]
        public string PortName { 
			get => portName;
			set => portName = value; }

        [ModelProperty("Location", RetentionType.NoPrefetch, SdkName = "location")]
        public string Location { 
			get => location;
			set => location = value; }

        [ModelProperty("SoapVersion", RetentionType.NoPrefetch, SdkName = "soapVersion")]
        public SoapVersion SoapVersion { 
			get => soapVersion; 
			set => soapVersion = value; }

        [ModelProperty("LocationConstant", RetentionType.Partial, SdkName = "locationConstant", Optional = true)]
        public ConstantIdentifier LocationConstantId { 
			get => _locationConstantId.Value; 
			set => _locationConstantId.Value = value; }

        /// <summary>
        /// Exposes the private operations list as the model property Operations.
        /// </summary>
        [ModelProperty("Operations", RetentionType.NoPrefetch, SdkName = "operations")]
        private IList<IOperationInfo> OperationsStorage => operations;

        [ModelProperty("UsingAddressing", RetentionType.NoPrefetch, SdkName = "usingAddressing")]
        public bool UsingAddressing
        {
	        get => _usingAddressing.Value;
	        set => _usingAddressing.Value = value;
        }

        public override string GetHelpPageName()
        {
            return "consumed-web-services";
        }

		/// <summary>
		/// Called when the static type is ServiceInfo; calls through IHasUsages go to the explicit
		/// implementation instead.
		/// </summary>
		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, LocationConstantId, "Location constant", null, null, true, false);
		}
	}
}
