/*
 * Holds an offline data set for one user role: the role, the table names, and one fetch
 * instruction per table, each pairing a table name with an XPath. The constructor copies both
 * sequences into read-only lists, so later changes to the caller's collections do not reach the
 * stored schema. Fetch instructions are marked for runtime retention, while the role and tables
 * use model retention.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database {
	[ModelClass("Forms", "OfflineSchema")]
	public class OfflineSchema : StorageObject {

		[ModelClass("Forms", "OfflineSchemaFetchInstruction")]
		public class OfflineSchemaFetchInstruction : StorageObject {
			/// <summary>
			/// Both values are fixed here; the setters are private, so an instance cannot be
			/// changed after construction.
			/// </summary>
			public OfflineSchemaFetchInstruction(string tableName, string xPath) {
				TableName = tableName;
				XPath = xPath;
			}

			[ModelProperty("TableName", RetentionType.Model)]
			public string TableName { get; private set; }

			[ModelProperty("XPath", RetentionType.Model)]
			public string XPath { get; private set; }
		}

		public OfflineSchema(Zenranix.Modeler.Security.UserRoleIdentifier roleId, IEnumerable<OfflineSchemaFetchInstruction> fetchInstructions, IEnumerable<string> tables) {
			RoleId = roleId;
			// ToList takes a snapshot before AsReadOnly wraps it, so the argument must not be null
			// and an empty sequence gives an empty list.
			FetchInstructions = fetchInstructions.ToList().AsReadOnly();						
			Tables = tables.ToList().AsReadOnly();
		}

		[ModelProperty("Role", RetentionType.Model)]		
		public Zenranix.Modeler.Security.UserRoleIdentifier RoleId { get; private set; }

		[ModelProperty("Tables", RetentionType.Model)]		
		public IList<string> Tables { get; private set; }

		[ModelProperty("FetchInstructions", RetentionType.Runtime)]
		public IList<OfflineSchemaFetchInstruction> FetchInstructions { get; private set; }
	}
}
