/*
 * Gives one connector property a value inside a Connector document by pairing the property's
 * identifier with an optional microflow expression. The identifier setter rejects null. The
 * property and any references inside the expression are passed to the usage callback.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ConnectorKit
{
	[ModelClass("ConnectorKit", "ConnectorPropertyMapping", SdkName = "ConnectorKit$ConnectorPropertyMapping")]
	public sealed class ConnectorPropertyMapping : DocumentObject<Connector>, IHasUsages
	{
		private readonly UndoAware<ConnectorPropertyIdentifier>_connectorPropertyId;

		private readonly UndoAware<MicroflowExpression>_propertyValueExpression;

		public ConnectorPropertyMapping(Connector container) : base(container)
		{
			// Both start null. Once set, the property reference cannot be cleared back to null,
			// while the expression can.
			_connectorPropertyId = new UndoAware<ConnectorPropertyIdentifier>(this, null);
			_propertyValueExpression = new UndoAware<MicroflowExpression>(this, null);
		}

		[ModelProperty("ConnectorProperty", RetentionType.Containment, SdkName = "connectorProperty")]
		public ConnectorPropertyIdentifier ConnectorPropertyId
		{
			get => _connectorPropertyId.Value;
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}

				_connectorPropertyId.Value = value;
			}
		}

		[ModelProperty("PropertyValueExpression", RetentionType.Containment, SdkName = "propertyValueExpression", Optional = true)]
		public MicroflowExpression PropertyValueExpression
		{
			get => _propertyValueExpression.Value;
			set => _propertyValueExpression.Value = value;
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, ConnectorPropertyId, "Connector property", null, null);
			// Skips expression usages when no expression is set, so only the property reference is
			// reported.
			if (PropertyValueExpression != null)
			{
				PropertyValueExpression.CollectUsages(addUsage, this, "Property value expression", null);
			}
		}
	}
}
