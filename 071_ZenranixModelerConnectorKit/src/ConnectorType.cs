/*
 * Defines a connector type document: its connector name, description, light and dark icons,
 * version, and two owned lists, one of actions and one of properties. Actions and properties take
 * this type as their container. Their identifiers are formed from this document's identifier,
 * which ConnectorTypeIdentifier builds from a module identifier and the document name. Connector
 * documents and connector action calls point back here through those identifiers.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
// ReSharper disable UnusedMember.Local, UnusedParameter.Local

namespace Zenranix.Modeler.ConnectorKit
{
	[ModelClass("ConnectorKit", "ConnectorType", SdkName = "ConnectorKit$ConnectorType")]
	public sealed class ConnectorType : NamedDocument
	{
		public const string DEFAULT_CONNECTOR_NAME = "";

		public const string DEFAULT_DESCRIPTION = "";

		public const string DEFAULT_ICON = "";

		public const string DEFAULT_ICON_DARK = "";

		/// <summary>
		/// A new type begins at version "1.0.0", and the other text fields begin empty.
		/// </summary>
		public const string DEFAULT_VERSION = "1.0.0";

		private readonly UndoAware<string>_connectorName;

		private readonly UndoAware<string>_description;

		private readonly UndoAware<string>_icon;

		private readonly UndoAware<string>_iconDark;

		private readonly UndoAware<string>_version;

		/// <summary>
		/// Both lists are created with this document as owner. The action and property identifier
		/// classes use them as the scope in which their names are resolved.
		/// </summary>
		private readonly UndoAwareList<ConnectorAction> connectorActions;

		private readonly UndoAwareList<ConnectorProperty> connectorProperties;

		public ConnectorType(IFolder container, string name) : base(container, name)
		{
			_connectorName = new UndoAware<string>(this, DEFAULT_CONNECTOR_NAME);
			_description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
			_icon = new UndoAware<string>(this, DEFAULT_ICON);
			_iconDark = new UndoAware<string>(this, DEFAULT_ICON_DARK);
			_version = new UndoAware<string>(this, DEFAULT_VERSION);
			connectorActions = new UndoAwareList<ConnectorAction>(this);
			connectorProperties = new UndoAwareList<ConnectorProperty>(this);
		}

		/// <summary>
		/// Creates the document with an empty name through the main constructor, so every field
		/// gets its default.
		/// </summary>
		[UsedImplicitly]
		private ConnectorType(IFolder container) : this(container, "")
		{ }

		[ModelProperty("ConnectorName", RetentionType.Containment, SdkName = "connectorName")]
		public string ConnectorName
		{
			get => _connectorName.Value;
			set => _connectorName.Value = value;
		}

		[ModelProperty("Description", RetentionType.Containment, SdkName = "description")]
		public string Description
		{
			get => _description.Value;
			set => _description.Value = value;
		}

		[ModelProperty("Icon", RetentionType.Containment, SdkName = "icon")]
		public string Icon
		{
			get => _icon.Value;
			set => _icon.Value = value;
		}

		[ModelProperty("IconDark", RetentionType.Containment, SdkName = "iconDark")]
		public string IconDark
		{
			get => _iconDark.Value;
			set => _iconDark.Value = value;
		}

		[ModelProperty("Version", RetentionType.Containment, SdkName = "version")]
		public string Version
		{
			get => _version.Value;
			set => _version.Value = value;
		}

		[ModelProperty("ConnectorActions", RetentionType.Containment, SdkName = "connectorActions", IsPublic = true)]
		public IList<ConnectorAction> ConnectorActions => connectorActions;

		[ModelProperty("ConnectorProperties", RetentionType.Containment, SdkName = "connectorProperties", IsPublic = true)]
		public IList<ConnectorProperty> ConnectorProperties => connectorProperties;
	}

	public class ConnectorTypeIdentifier : NamedDocumentIdentifier<ConnectorTypeIdentifier, ConnectorType>
	{
		/// <summary>
		/// Identifies a connector type by its module plus the document name, and action and
		/// property identifiers nest under it.
		/// </summary>
		public ConnectorTypeIdentifier(ModuleIdentifier parentId, string connectorName) : base(parentId, connectorName) { }
	}
}
