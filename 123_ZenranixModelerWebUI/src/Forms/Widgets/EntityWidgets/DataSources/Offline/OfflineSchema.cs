/*
 * Models an offline schema for one user role as storage objects. It holds a list of fetch
 * instructions, each pairing a table name with an XPath, and a list of tables, each with a name
 * and its indexes. The constructors copy the given sequences into read-only lists, and every
 * property has a private setter. The nested types define value equality over their own fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Offline
{
	[ModelClass("Forms", "OfflineSchema")]
	public class OfflineSchema : StorageObject
	{
		public OfflineSchema(UserRoleIdentifier roleId, IEnumerable<OfflineSchemaFetchInstruction> fetchInstructions, IEnumerable<OfflineSchemaTable> offlineTables)
		{
			RoleId = roleId;
			// ToList copies each input, so later changes to the caller's sequences do not reach
			// the schema. A null sequence makes ToList throw.
			FetchInstructions = fetchInstructions.ToList().AsReadOnly();
			OfflineTables = offlineTables.ToList().AsReadOnly();
		}

		[ModelProperty("Role", RetentionType.Reference)]
		public UserRoleIdentifier RoleId { get; private set; }

		[ModelProperty("FetchInstructions", RetentionType.Containment)]
		public IList<OfflineSchemaFetchInstruction> FetchInstructions { get; private set; }

		[ModelProperty("Tables", RetentionType.Containment)]
		public IList<OfflineSchemaTable> OfflineTables { get; private set; }

		[ModelClass("Forms", "OfflineSchemaFetchInstruction")]
		public class OfflineSchemaFetchInstruction : StorageObject
		{
			public OfflineSchemaFetchInstruction(string tableName, string xPath)
			{
				TableName = tableName;
				XPath = xPath;
			}

			[ModelProperty("TableName", RetentionType.Reference)]
			public string TableName { get; private set; }

			[ModelProperty("XPath", RetentionType.Reference)]
			public string XPath { get; private set; }

			public override bool Equals(object obj)
			{
				if (ReferenceEquals(null, obj)) return false;
				if (ReferenceEquals(this, obj)) return true;
				// The exact runtime types must match, so an instance of a derived type never
				// equals a base instance with the same fields.
				if (obj.GetType() != GetType()) return false;
				var other = (OfflineSchemaFetchInstruction) obj;
				return string.Equals(TableName, other.TableName) && string.Equals(XPath, other.XPath);
			}

			public override int GetHashCode()
			{
				unchecked
				{
					int hashCode = base.GetHashCode();
					hashCode = (hashCode*397) ^ TableName.GetHashCode();
					hashCode = (hashCode*397) ^ XPath.GetHashCode();
					return hashCode;
				}
			}
		}
		
		[ModelClass("Forms", "OfflineSchemaTable")]
		public class OfflineSchemaTable : StorageObject
		{
			public OfflineSchemaTable(string name, IEnumerable<string> indexes)
			{
				Name = name;
				Indexes = indexes.ToList().AsReadOnly();
			}

			[ModelProperty("Name", RetentionType.Reference)]
			public string Name { get; private set; }

			[ModelProperty("Indexes", RetentionType.Reference)]
			public IList<string> Indexes { get; private set; }

			public override bool Equals(object obj)
			{
				if (ReferenceEquals(null, obj)) return false;
				if (ReferenceEquals(this, obj)) return true;
				if (obj.GetType() != GetType()) return false;
				var other = (OfflineSchemaTable) obj;
				// Index lists must hold the same names in the same order: indexes ["a","b"] do not
				// equal ["b","a"].
				return string.Equals(Name, other.Name) && Indexes.SequenceEqual(other.Indexes);
			}

			public override int GetHashCode()
			{
				unchecked
				{
					int hashCode = base.GetHashCode();
					hashCode = (hashCode*397) ^ Name.GetHashCode();
					hashCode = (hashCode*397) ^ Indexes.GetHashCode();
					return hashCode;
				}
			}

			public override string ToString()
			{
				return string.Format("Offline table with name '{0}' and indexes: {1}", Name, EnumerableUtil.CommaSeparated(Indexes));
			}
		}
	}
}
