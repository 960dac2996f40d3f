/*
 * Points an import mapping at one operation of an imported web service and uses that operation's
 * response element as the mapping's root schema element. The web service is stored by identifier,
 * along with a service name and an operation name. Each of these is held in undo-aware storage,
 * and its setter goes through the undo manager. Check, HasValidSchema and GetRootElement each
 * resolve the identifier again on every call, then look up the operation by service and operation
 * name. They return false or null when either lookup fails.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.WebServices.Call;
using Zenranix.Modeler.Queries;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Threading;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.ImportMappings
{
	[ModelClass( "ImportMappings", "ImportMappingWsdlRef" )]
	public class ImportMappingWsdlRef: ImportMappingSchemaRef
	{
		#region Persistable Storage

		private readonly UndoAware<ImportedWebServiceIdentifier> _wsdlFileId;
		[ModelProperty( "WsdlFile", RetentionType.Full )]
		public ImportedWebServiceIdentifier WsdlFileId
		{
			get { return _wsdlFileId.Value; }
			// Writes go through UndoManager.PropDo with a label instead of setting the field
			// directly. The setter is internal to this assembly.
			internal set { UndoManager.PropDo( this, "Web service", () => _wsdlFileId.Value = value ); }
		}

		private readonly UndoAware<string> _serviceName;
		[ModelProperty( "ServiceName", RetentionType.Full )]
		public string ServiceName
		{
			get { return _serviceName.Value; }
			internal set { UndoManager.PropDo( this, "service name", () => _serviceName.Value = value ); }
		}

		private readonly UndoAware<string> _operationName;
		[ModelProperty( "OperationName", RetentionType.Full )]
		public string OperationName
		{
			get { return _operationName.Value; }
			internal set { UndoManager.PropDo( this, "operation name", () => _operationName.Value = value ); }
		}

		public ImportMappingWsdlRef( ImportMapping container )
			: base( container )
		{
			// A new mapping starts with no web service and with empty service and operation names.
			_wsdlFileId = new UndoAware<ImportedWebServiceIdentifier>( this, null );
			_serviceName = new UndoAware<string>( this, "" );
			_operationName = new UndoAware<string>( this, "" );
		}

		#endregion

		#region Properties

		public ImportedWebService WsdlFile
		{
			get { return WsdlFileId.ApplyResolve( this ); }
		}

		#endregion

		#region Document Interface

		public override void CollectUsages( Usages usages )
		{
			usages.AddUsage( this, WsdlFileId );
		}

		public override bool Check( Problems problems )
		{
			ImportedWebService wsdl = WsdlFileId.Resolve( this );

			// This only requires that the web service resolves and is valid. Whether the named
			// operation exists is checked in HasValidSchema, not here.
			return wsdl != null && wsdl.IsValid;
		}

		#endregion

		#region Schema Interface

		public override bool HasValidSchema()
		{
			ImportedWebService wsdl = WsdlFileId.Resolve( this );

			return wsdl != null && wsdl.FindOperation( this.ServiceName, this.OperationName ) != null;
		}

		public override Element GetRootElement()
		{
			ImportedWebService wsdl = WsdlFileId.ApplyResolve( this );
			if( wsdl == null )
			{
				return null;
			}

			// The operation is found by the pair of service name and operation name, so both must
			// match an entry in the resolved web service.
			OperationInfo operation = wsdl.FindOperation( this.ServiceName, this.OperationName );
			if( operation == null )
			{
				return null;
			}

			// The response element becomes the root, so the mapping imports the data the operation
			// returns, not the data sent to it.
			return operation.ResponseElement;
		}

		#endregion
	}
}
