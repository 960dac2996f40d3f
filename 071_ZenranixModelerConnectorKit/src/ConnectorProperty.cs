/*
 * Models one configurable property of a connector type, with a name, a data type, an optional flag
 * and a description, together with the identifier class that locates such a property. The
 * property's identifier is built from the module, the owning type's name and the property name.
 * Stored identifier text is parsed along the same path: module, then connector type. Connector
 * property mappings refer to properties through this identifier.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ConnectorKit
{
	[ModelClass("ConnectorKit", "ConnectorProperty", SdkName = "ConnectorKit$ConnectorProperty")]
	public sealed class ConnectorProperty : DocumentObject<ConnectorType>, IIdentifiable
	{
		public const string DEFAULT_NAME = "";

		public const bool DEFAULT_IS_OPTIONAL = false;

		public const string DEFAULT_DESCRIPTION = "";

		private readonly UndoAware<string>name;

		private readonly UndoAware<DataTypeStorage>propertyType;

		private readonly UndoAware<bool>_isOptional;

		private readonly UndoAware<string> _description;

		/// <summary>
		/// Recomputed on each read, so renaming the property or its connector type changes the
		/// value.
		/// </summary>
		public ConnectorPropertyIdentifier Identifier => new ConnectorPropertyIdentifier(new ConnectorTypeIdentifier(GetModule().Identifier, Container.Name), Name);

		Identifier IIdentifiable.Identifier => Identifier;

		public ConnectorProperty(ConnectorType container) : base(container)
		{
			name = new UndoAware<string>(this, DEFAULT_NAME);
			// Starts as an UnknownType owned by this property. Because the setter rejects null,
			// PropertyType is never null after construction.
			propertyType = new UndoAware<DataTypeStorage>(this, new UnknownType(this));
			_isOptional = new UndoAware<bool>(this, DEFAULT_IS_OPTIONAL);
			_description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
		}

		[ModelProperty("Name", RetentionType.Containment, SdkName = "name", IsPublic = true)]
		public string Name
		{
			get => name.Value;
			set => name.Value = value;
		}

		[ModelProperty("PropertyType", RetentionType.Containment, SdkName = "propertyType")]
		public DataTypeStorage PropertyType
		{
			get => propertyType.Value;
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}

				// A null value is rejected before anything changes, so the old type stays in
				// place. Otherwise the new type is stored first and then told that this property
				// is its container.
				propertyType.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("IsOptional", RetentionType.Containment, SdkName = "isOptional")]
		public bool IsOptional
		{
			get => _isOptional.Value;
			set => _isOptional.Value = value;
		}
		
		[ModelProperty("Description", RetentionType.Containment, SdkName = "description")]
		public string Description
		{
			get => _description.Value;
			set => _description.Value = value;
		}
	}

	public class ConnectorPropertyIdentifier : IdentifierWithParent<ConnectorPropertyIdentifier, ConnectorProperty, ConnectorType>
	{
		public ConnectorPropertyIdentifier(Identifier<ConnectorType> parentId, string name) : base(parentId, name) { }

		[FromStorage]
		public static new ConnectorPropertyIdentifier FromString(string text)
		{
			return FromString<ConnectorPropertyIdentifier>(text, typeof(ModuleIdentifier), typeof(ConnectorType));
		}

        protected override System.Collections.Generic.IEnumerable<ConnectorProperty> GetObjectsInSameScope(ConnectorType parent)
        {
            // Property names are resolved among the owning connector type's properties.
            return parent.ConnectorProperties;
        }
    }
}
