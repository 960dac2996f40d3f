/*
 * Models one named query owned by a database connection: its text, query type, parameters and
 * table mappings, each kept in an undo-aware field. Its identifier combines the owning
 * connection's identifier with the query name, which is why renames go through Rename. Rename
 * gives the renamer the old name, the sibling query names, and callbacks that set or restore Name.
 * A separate single TableMapping property uses bucket retention and is kept apart from the
 * persistable TableMappings list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.DatabaseConnector
{
    [
        ModelClass("DatabaseConnector", "DatabaseQuery", SdkName = "DatabaseConnector$DatabaseQuery")
    ]
    public sealed class DatabaseQuery : DocumentObject<DatabaseConnection>, INamedDocumentObject, IElement, IIdentifiable, IRenameableObject
    {
        public const string DEFAULT_NAME = "";
        public const string DEFAULT_QUERY = "";
        /// <summary>
        /// QueryType starts at -1 rather than zero. The field is a plain int with no range check.
        /// </summary>
        public const int DEFAULT_QUERY_TYPE = -1;

        private readonly UndoAware<string> _name;
        private readonly UndoAware<string> _query;
        private readonly UndoAwareList<TableMapping> tableMappings;
        private readonly UndoAwareList<QueryParameter> parameters;
        private readonly UndoAware<int> _queryType;

        [Browsable(false)]
        public DatabaseQueryIdentifier Identifier => new DatabaseQueryIdentifier(Container.Identifier, Name);

        [ModelProperty("TableMapping", RetentionType.Bucket)]
        public TableMapping? OldTableMapping { get; set; }

        [Browsable(false)]
        Identifier IIdentifiable.Identifier => Identifier;

        public bool Rename (IRenamer renamer, ActionMode mode, string newName, bool confirm)
        {
            string oldName = Name;
            // Collects every query name in the connection, including this query's own current
            // name, so the renamer can check the new name against its siblings.
            var allQueries = Container.Queries.Select(q => q.Name).ToArray();
            // The first callback applies newName and the second restores the name captured before
            // the call. NameConfig.StrictMaxLength255 is passed as the naming rule.
            return renamer.Rename(GetProject(), mode, this, NameConfig.StrictMaxLength255, oldName, newName, allQueries, () =>
                {
                    Name = newName;
                }, () =>
                {
                    Name = oldName;
                }, null, confirm, true);
        }

        /// <summary>
        /// Resolves the renamer from the service locator on every call, then follows the same path
        /// as Rename.
        /// </summary>
        public bool ObsoleteRename (ActionMode mode, string newName, bool confirm) => Rename(DIContainer.ServiceLocator.ObsoleteResolve<IRenamer>(), mode, newName, confirm);

        /// <summary>
        /// Sets Name directly, skipping the renamer and the sibling-name check.
        /// </summary>
        void IRenameableObject.UnsafeRename (string newName) => Name = newName;


        public DatabaseQuery (DatabaseConnection container) : base(container)
        {
            _name = new UndoAware<string>(this, DEFAULT_NAME);
            _query = new UndoAware<string>(this, DEFAULT_QUERY);
            tableMappings = new UndoAwareList<TableMapping>(this);
            parameters = new UndoAwareList<QueryParameter>(this);
            _queryType = new UndoAware<int>(this, DEFAULT_QUERY_TYPE);
        }

        [
            ModelProperty("Name", RetentionType.Persistable, SdkName = "name", IsPublic = true)
        ]
        public string Name {
            get => _name.Value;
            set => _name.Value = value;
        }

        [
            ModelProperty("Query", RetentionType.Persistable, SdkName = "query")
        ]
        public string Query {
            get => _query.Value;
            set => _query.Value = value;
        }

        [
            ModelProperty("TableMappings", RetentionType.Persistable, SdkName = "tableMappings")
        ]
        public IList<TableMapping> TableMappings => tableMappings;

        [
            ModelProperty("Parameters", RetentionType.Persistable, SdkName = "parameters")
        ]
        public IList<QueryParameter> Parameters => parameters;

        [
            ModelProperty("QueryType", RetentionType.Persistable, SdkName = "queryType")
        ]
        public int QueryType {
            get => _queryType.Value;
            set => _queryType.Value = value;
        }
    }
}
