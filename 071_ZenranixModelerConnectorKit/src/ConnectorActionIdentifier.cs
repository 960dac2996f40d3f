/*
 * Identifies a connector action by its parent connector type's identifier plus the action name,
 * and can be rebuilt from stored text.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.ConnectorKit
{
	public class ConnectorActionIdentifier : IdentifierWithParent<ConnectorActionIdentifier, ConnectorAction, ConnectorType>
	{
		public ConnectorActionIdentifier(ConnectorTypeIdentifier connectorIdentifier, string name) : base(connectorIdentifier, name)
		{ }

		[FromStorage]
		public static new ConnectorActionIdentifier FromString(string text)
		{
			// Tells the base parser that the text names a module, then a connector type, then the
			// action.
			return FromString<ConnectorActionIdentifier>(text, typeof(ModuleIdentifier), typeof(ConnectorType));
		}

        protected override IEnumerable<ConnectorAction> GetObjectsInSameScope(ConnectorType parent)
        {
            return parent.ConnectorActions;
        }
    }
}
