/*
 * Database connection document made of a database type, a connection input, constants for the
 * connection string, user name and password, and ordered lists of queries and additional
 * properties. Each list is edited through Add, Remove and Insert at an index.
 */
using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model.Constants;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector
{
    public interface IDatabaseConnection: IDocument
    {
        IQualifiedName<IDatabaseConnection> QualifiedName { get; }
        string DatabaseType { get; set; }
        /// <summary>
        /// Implemented by IConnectionParts and IConnectionString.
        /// </summary>
        IConnectionInput ConnectionInput { get; set; }
        IQualifiedName<IConstant> ConnectionString { get; set; }
        IQualifiedName<IConstant> UserName { get; set; }
        IQualifiedName<IConstant> Password { get; set; }
        /// <summary>
        /// Held as a qualified name, not as a query object.
        /// </summary>
        IQualifiedName<IDatabaseQuery> LastSelectedQuery { get; set; }
        IReadOnlyList<IDatabaseQuery> GetQueries();
        void AddQuery(IDatabaseQuery query);
        void RemoveQuery(IDatabaseQuery query);
        void InsertQuery(int index, IDatabaseQuery query);
        IReadOnlyList<IAdditionalProperty> GetAdditionalProperties();
        void AddAdditionalProperty(IAdditionalProperty additionalProperty);
        void RemoveAdditionalProperty(IAdditionalProperty additionalProperty);
        void InsertAdditionalProperty(int index, IAdditionalProperty additionalProperty);
    }
}
