/*
 * Represents a named database connection document in a module. It holds the database type, the way
 * connection details are supplied, references to constants for the connection string, user name
 * and password, the last query picked, and the queries and additional properties it owns. Every
 * field is undo-aware, so edits made through the properties join the undo history. Queries build
 * their own identifiers from this connection's identifier, and usage collection reports the
 * constant and query references so they can be tracked.
 */
using System.ComponentModel;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector
{
    [
        ModelClass("DatabaseConnector", "DatabaseConnection", SdkName = "DatabaseConnector$DatabaseConnection")
    ]
    public sealed class DatabaseConnection : NamedDocument, IHasUsages
    {
        public const string DEFAULT_DATABASE_TYPE = "";
        
        private readonly UndoAware<string> _databaseType;
        private readonly UndoAware<ConnectionInput> _connectionInput;
        private readonly UndoAware<ConstantIdentifier> _connectionStringId;
        private readonly UndoAware<ConstantIdentifier> _userNameId;
        private readonly UndoAware<ConstantIdentifier> _passwordId;
        private readonly UndoAware<DatabaseQueryIdentifier> _lastSelectedQueryId;
        private readonly UndoAwareList<DatabaseQuery> queries;
        private readonly UndoAwareList<AdditionalProperty> additionalProperties;

        [Browsable(false)]
        public DatabaseConnectionIdentifier Identifier => new DatabaseConnectionIdentifier(GetModule().Identifier, Name);

        public DatabaseConnection (IFolder container, string name) : base(container, name)
        {
            _databaseType = new UndoAware<string>(this, DEFAULT_DATABASE_TYPE);
            _connectionInput = new UndoAware<ConnectionInput>(this);
            _connectionStringId = new UndoAware<ConstantIdentifier>(this);
            _userNameId = new UndoAware<ConstantIdentifier>(this);
            _passwordId = new UndoAware<ConstantIdentifier>(this);
            _lastSelectedQueryId = new UndoAware<DatabaseQueryIdentifier>(this);
            queries = new UndoAwareList<DatabaseQuery>(this);
            additionalProperties = new UndoAwareList<AdditionalProperty>(this);
        }

        /// <summary>
        /// This private constructor is marked as used implicitly. It passes an empty name to the
        /// main constructor so that every undo-aware field is still initialised.
        /// </summary>
        [UsedImplicitly]
        private DatabaseConnection (IFolder container) : this(container, string.Empty)
        {
        }

        [
            ModelProperty("DatabaseType", RetentionType.Persistable, SdkName = "databaseType")
        ]
        public string DatabaseType
        {
            get => _databaseType.Value;
            set => _databaseType.Value = value;
        }

        [
            ModelProperty("ConnectionInput", RetentionType.Persistable, SdkName = "connectionInput", Optional = true)
        ]
        public ConnectionInput? ConnectionInput
        {
            get => _connectionInput.Value;
            set
            {
                _connectionInput.Value = value;
                // Re-parents the assigned input to this connection. Assigning null clears the
                // input and leaves the Container of any previous input unchanged.
                if(value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// Holds a reference to a constant rather than the string itself. The user name and
        /// password below work the same way.
        /// </summary>
        [
            ModelProperty("ConnectionString", RetentionType.Persistable, SdkName = "connectionString", Optional = true)
        ]
        public ConstantIdentifier? ConnectionStringId
        {
            get => _connectionStringId.Value;
            set => _connectionStringId.Value = value;
        }

        [
            ModelProperty("UserName", RetentionType.Persistable, SdkName = "userName", Optional = true)
        ]
        public ConstantIdentifier? UserNameId
        {
            get => _userNameId.Value;
            set => _userNameId.Value = value;
        }

        [
            ModelProperty("Password", RetentionType.Persistable, SdkName = "password", Optional = true)
        ]
        public ConstantIdentifier? PasswordId
        {
            get => _passwordId.Value;
            set => _passwordId.Value = value;
        }

        [
            ModelProperty("LastSelectedQuery", RetentionType.Persistable, SdkName = "lastSelectedQuery", Optional = true)
        ]
        public DatabaseQueryIdentifier? LastSelectedQueryId
        {
            get => _lastSelectedQueryId.Value;
            set => _lastSelectedQueryId.Value = value;
        }

        /// <summary>
        /// Returns the undo-aware list itself, so adds and removes through this IList go through
        /// that list. DatabaseQueryIdentifier searches this list when it resolves a query by name.
        /// </summary>
        [
            ModelProperty("Queries", RetentionType.Persistable, SdkName = "queries", IsPublic = true, Mergeable = true)
        ]
        public IList<DatabaseQuery> Queries => queries;

        [
            ModelProperty("AdditionalProperties", RetentionType.Persistable, SdkName = "additionalProperties")
        ]
        public IList<AdditionalProperty> AdditionalProperties => additionalProperties;

        public void CollectUsages (AddUsageCallback addUsage)
        {
            // Each reference is reported with a readable label. Optional identifiers that are
            // unset are passed through as null.
            addUsage(this, ConnectionStringId, "Connection string");
            addUsage(this, UserNameId, "User name");
            addUsage(this, PasswordId, "Password");
            addUsage(this, LastSelectedQueryId, "Last selected query");
        }
    }
}
