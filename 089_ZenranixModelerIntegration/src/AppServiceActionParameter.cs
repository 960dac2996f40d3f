/*
 * Models one named parameter of an app service action, holding its name, its type storage and a
 * can-be-empty flag. The public Type property converts to and from the DataTypeStorage kept in
 * parameterType. Both the runtime type string and the display text are derived from that
 * conversion. The identifier combines the containing action's identifier with the parameter name.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass( "AppServices", "AppServiceActionParameter", SdkName = "AppServices$AppServiceActionParameter")]
	public sealed class AppServiceActionParameter : DocumentObject<IAppServiceAction>, INamedDocumentObject, IIdentifiable, IHasContext
	{
		public const string DEFAULT_NAME = "";
		public const bool DEFAULT_CAN_BE_EMPTY = false;

		private string name;
		private DataTypeStorage parameterType;

		private bool canBeEmpty;

		public AppServiceActionParameter( IAppServiceAction container ) : base( container )
		{
			this.name = DEFAULT_NAME;
			// Starts as an UnknownType tied to this parameter, so TypeAsString reads "Any object"
			// until a real type is assigned.
			this.parameterType = new UnknownType( this );
			this.canBeEmpty = DEFAULT_CAN_BE_EMPTY;
		}

		[ModelProperty( "Name", RetentionType.Stored, SdkName = "name", IsPublic = true )]
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		[ModelProperty( "ParameterType", RetentionType.Transient, SdkName = "parameterType" )]
		private DataTypeStorage ParameterTypeStorage
		{
			get
			{
				return this.parameterType;
			}

			set 
			{ 
				// Null storage is rejected; an accepted value has its Container pointed back at
				// this parameter so the storage knows its owner.
				if( value == null )
				{
					throw new ArgumentNullException( "value" );
				}
				this.parameterType = value;
				value.Container = this;
				
			}
		}

		[ModelProperty( "Type", RetentionType.Object, SdkName = "parameterTypeRuntime" )]
		private string ParameterTypeRuntime
		{
			get { return GetParameterTypeRuntime(); }
		}

		[ModelProperty( "CanBeEmpty", RetentionType.Stored, SdkName = "canBeEmpty" )]
		public bool CanBeEmpty
		{
			get { return this.canBeEmpty; }
			set { this.canBeEmpty = value; }
		}

		public override string GetHelpPageName()
		{
			return "consumed-app-services";
		}

		public DataType Type
		{
			get { return ParameterTypeStorage.ToDataType();  }
			// FromDataType is given the current storage along with the new type, and its result
			// goes through the private setter, which re-parents it.
			set { ParameterTypeStorage = DataTypeStorageUtil.FromDataType( ParameterTypeStorage, value ); }
		}

		private string GetParameterTypeRuntime()
		{
			return ParameterTypeStorage.ToDataType().ToStorage();
		}

		public string TypeAsString
		{
			get 
			{ 
				return Type.IsUnknown ? "Any object" : Type.ToString();
			}
		}

		Identifier IIdentifiable.Identifier { get { return this.Identifier; } }

		public AppServiceActionParameterIdentifier Identifier
		{
			// Built anew on each read from the container's identifier, cast to
			// AppServiceActionIdentifier, plus the current Name, so renaming changes it.
			get { return new AppServiceActionParameterIdentifier((AppServiceActionIdentifier)Container.Identifier, Name); }
		}

		public override string ToString()
		{
			// Name followed by the type text in parentheses.
			return Name + " (" + TypeAsString + ")";
		}
	}
}
