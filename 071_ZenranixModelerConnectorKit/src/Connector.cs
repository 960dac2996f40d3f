/*
 * Defines a named document that points at one connector type and holds a list of mappings that
 * give values to that type's properties. The connector reference and the mapping list live in
 * UndoAware holders owned by the document. The reference is passed to the usage callback, so the
 * document counts as a user of that connector type.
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
	[ModelClass("ConnectorKit", "Connector", SdkName = "ConnectorKit$Connector")]
	public sealed class Connector : NamedDocument, IHasUsages
	{
		/// <summary>
		/// Starts null, so a new document references no connector type until one is assigned, which
		/// the optional flag on ConnectorId allows.
		/// </summary>
		private readonly UndoAware<ConnectorTypeIdentifier> _connectorId;
		private readonly UndoAwareList<ConnectorPropertyMapping> propertyMapping;

		public Connector(IFolder container, string name) : base(container, name)
		{
			_connectorId = new UndoAware<ConnectorTypeIdentifier>(this, initialValue: null);
			propertyMapping = new UndoAwareList<ConnectorPropertyMapping>(this);
		}

		[UsedImplicitly]
		private Connector(IFolder container) : this(container, "")
		{ }

		[ModelProperty("Connector", RetentionType.Containment, SdkName = "connector", Optional = true)]
		public ConnectorTypeIdentifier ConnectorId
		{
			get => _connectorId.Value;
			set => _connectorId.Value = value;
		}

		[ModelProperty("PropertyMapping", RetentionType.Containment, SdkName = "propertyMapping")]
		public IList<ConnectorPropertyMapping> PropertyMapping => propertyMapping;

		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, ConnectorId, "Connector", null, null);
		}
	}
}
