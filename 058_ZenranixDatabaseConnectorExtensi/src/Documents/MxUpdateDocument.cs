/*
 * Brings a database connection document in line with a configuration DTO. It first compares the
 * two and returns early when nothing differs; otherwise it rewrites the document inside one model
 * transaction. The update sets the database type and links the user name, password and
 * connection-string constants, found by naming convention in the document's module. It then
 * replaces the connection input and syncs the additional connection properties. The comparison
 * treats unresolved constant references as a difference, so a document whose constants could not
 * be found is updated again on the next call.
 */
using System.Linq;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Constants;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.DatabaseConnector.Library;
using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.Extension.Documents
{
    public class MxUpdateDocument
    {
        /// <summary>
        /// Both the model and the one connection document this instance edits are fixed at
        /// construction.
        /// </summary>
        private readonly IModel Model;
        private readonly IDatabaseConnection DatabaseConnectionDocument;

        public MxUpdateDocument(IModel aModel, IDatabaseConnection aDatabaseConnectionDocument)
        {
            Model = aModel;
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
        }
        public void UpdateDocuments(DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            // Returning here avoids opening a transaction when the document already matches the
            // DTO.
            if (!IsDocumentUpdateRequired(aDatabaseConfigurationDTO))
            {
                return;
            }
            using (var transaction = Model.StartTransaction("Started"))
            {
                DatabaseConnectionDocument.DatabaseType = aDatabaseConfigurationDTO.DatabaseType.ToString();
                // Constant names come from the document name. For example, a document named Orders
                // looks for Orders_DBSource, Orders_DBUsername and Orders_DBPassword in its own
                // module.
                string dataSourceConstantName = DatabaseConnectionDocument.Name + "_DBSource";
                string userNameConstantName = DatabaseConnectionDocument.Name + "_DBUsername";
                string passwordConstantName = DatabaseConnectionDocument.Name + "_DBPassword";
                string moduleName = DocumentUtils.GetModuleName(DatabaseConnectionDocument.QualifiedName.FullName);

                // Existing, resolvable references are kept, and only missing or broken ones are
                // looked up. If no constant of that name exists, the reference is set to null.
                if (DatabaseConnectionDocument.UserName == null || DatabaseConnectionDocument.UserName.Resolve() == null)
                {
                    DatabaseConnectionDocument.UserName = GetDocumentConstants(moduleName, userNameConstantName);
                }
                // With key-pair authentication the password reference is cleared instead of
                // filled.
                if (!ConnectionStringParameters.IsKeyPairAuthentication(aDatabaseConfigurationDTO.AdditionalConnectionProperties))
                {
                    if (DatabaseConnectionDocument.Password == null || DatabaseConnectionDocument.Password.Resolve() == null)
                    {
                        DatabaseConnectionDocument.Password = GetDocumentConstants(moduleName, passwordConstantName);
                    }
                }
                else
                {
                    DatabaseConnectionDocument.Password = null;
                }
                if (DatabaseConnectionDocument.ConnectionString == null || DatabaseConnectionDocument.ConnectionString.Resolve() == null)
                {
                    DatabaseConnectionDocument.ConnectionString = GetDocumentConstants(moduleName, dataSourceConstantName);
                }

                // Any selection other than "connectionString" builds host/port/database parts.
                // int.Parse throws when Port is not an integer, so Commit is then not reached.
                if (aDatabaseConfigurationDTO.CurrentSelection != "connectionString")
                {
                    IConnectionParts connectionParts = Model.Create<IConnectionParts>();
                    connectionParts.Host = aDatabaseConfigurationDTO.ServerName;
                    connectionParts.Port = int.Parse(aDatabaseConfigurationDTO.Port);
                    connectionParts.DatabaseName = aDatabaseConfigurationDTO.DatabaseName;
                    DatabaseConnectionDocument.ConnectionInput = connectionParts;
                }
                else
                {
                    IConnectionString connectionString = Model.Create<IConnectionString>();
                    connectionString.Value = aDatabaseConfigurationDTO.ConnectionString;
                    DatabaseConnectionDocument.ConnectionInput = connectionString;
                }

                HandleAdditionalConnectionPropertyUpdate(aDatabaseConfigurationDTO, moduleName);

                transaction.Commit();
            }
        }
        
        /// <summary>
        /// Returns true on the first difference found. It checks the type, the input kind, the
        /// input values, the constant references and then the additional properties, in that order.
        /// </summary>
        private bool IsDocumentUpdateRequired(DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            if (DatabaseConnectionDocument.DatabaseType != aDatabaseConfigurationDTO.DatabaseType.ToString())
            {
                return true;
            }

            // Switching between "connectionString" and "connectionDetails" counts as a change even
            // when the values match.
            if (DatabaseConnectionDocument.ConnectionInput is IConnectionParts && aDatabaseConfigurationDTO.CurrentSelection.Equals("connectionString"))
            {
                return true;
            }

            if (DatabaseConnectionDocument.ConnectionInput is IConnectionString && aDatabaseConfigurationDTO.CurrentSelection.Equals("connectionDetails"))
            {
                return true;
            }

            // Reached only when the stored input kind matches the selection, so the values of like
            // inputs are compared.
            if (IsConnectionInputNotSame(aDatabaseConfigurationDTO))
            {
                return true;
            }

            // An unresolved constant reference counts as a change, so the update retries the
            // lookup.
            if (DatabaseConnectionDocument.UserName == null
               || DatabaseConnectionDocument.UserName.Resolve() == null
               || DatabaseConnectionDocument.ConnectionString == null
               || DatabaseConnectionDocument.ConnectionString.Resolve() == null)
            {
                return true;
            }

            // A password reference is required only without key-pair authentication, matching
            // UpdateDocuments, which clears it otherwise.
            if (!ConnectionStringParameters.IsKeyPairAuthentication(aDatabaseConfigurationDTO.AdditionalConnectionProperties))
            {
                if (DatabaseConnectionDocument.Password == null || DatabaseConnectionDocument.Password.Resolve() == null)
                {
                    return true;
                }
            }

            // Check for additionalProperties
            if (AreAdditionalConnectionPropertiesNotSame(aDatabaseConfigurationDTO))
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Scans the module's documents and returns the first constant whose name equals
        /// aConstantName exactly, with case-sensitive matching. It returns null when nothing
        /// matches, and callers store that null as-is.
        /// </summary>
        private IQualifiedName<IConstant> GetDocumentConstants(string aModuleName, string aConstantName)
        {
            IModule module = ModelUtils.GetModule(Model, aModuleName);
            var documents = module.GetDocuments();
            foreach (var document in documents)
            {
                var constant = document as IConstant;
                if (constant != null && document.Name.Equals(aConstantName))
                {
                    return constant.QualifiedName;
                }
            }
            return null;
        }

        private void HandleAdditionalConnectionPropertyUpdate(DatabaseConfigurationDto aDatabaseConfigurationDTO, string aModuleName)
        {
            // ToDictionary builds a separate snapshot keyed by Key, so removing properties from
            // the document in the first loop does not change the collection being iterated.
            // Duplicate keys on the document would make ToDictionary throw.
            var existingAdditionalProperties = DatabaseConnectionDocument.GetAdditionalProperties().ToDictionary(p => p.Key);
            var newAdditionalProperties = aDatabaseConfigurationDTO.AdditionalConnectionProperties;

            // The first pass drops properties whose key is absent from the DTO.
            foreach (var property in existingAdditionalProperties)
            {
                if (!newAdditionalProperties.ContainsKey(property.Key))
                {
                    DatabaseConnectionDocument.RemoveAdditionalProperty(property.Value);
                }
            }

            foreach (var property in newAdditionalProperties)
            {
                var propertyValue = property.Value;
                // For example, document Orders with key Role gives the constant name Orders_Role.
                var name = DatabaseConnectionDocument.Name + "_" + property.Key;
                if (!existingAdditionalProperties.TryGetValue(property.Key, out var existingProperty))
                {
                    // Create a new additional property
                    var newProperty = Model.Create<IAdditionalProperty>();
                    newProperty.Key = property.Key;

                    // A new property takes its kind from the DTO: literal text is stored directly,
                    // and any other value type becomes a reference to the convention-named
                    // constant.
                    if (property.Value.ValueType == AdditionalConnectionPropertyValueTypes.Literal)
                    {
                        var valueAsString = Model.Create<IValueAsString>();
                        valueAsString.Value = propertyValue.Value;
                        newProperty.Value = valueAsString;
                    }
                    else
                    {
                        var valueAsConstant = Model.Create<IValueAsConstant>();
                        valueAsConstant.Value = GetDocumentConstants(aModuleName, name);
                        newProperty.Value = valueAsConstant;
                    }

                    DatabaseConnectionDocument.AddAdditionalProperty(newProperty);
                }
                else
                {
                    // Update existing additional property
                    if (existingProperty.Value is IValueAsString valueAsString)
                    {
                        // An existing property keeps its stored kind. A literal has its text
                        // overwritten with the DTO value, whatever the DTO's value type.
                        valueAsString.Value = propertyValue.Value;
                        existingProperty.Value = valueAsString;
                    }
                    else
                    {
                        // Any non-literal value is treated as a constant reference. It is looked
                        // up again only when it is missing or unresolved, and is left alone when
                        // it already resolves.
                        var valueAsConstant = (IValueAsConstant)existingProperty.Value;
                        if (valueAsConstant.Value == null
                            || valueAsConstant.Value.Resolve() == null)
                        {
                            valueAsConstant.Value = GetDocumentConstants(aModuleName, name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the property sets differ. Equal counts plus every existing key found
        /// in the DTO means the key sets match. For example, existing {Role, Warehouse} against new
        /// {Role, Schema} has equal counts, but Warehouse is missing, so the result is true.
        /// </summary>
        private bool AreAdditionalConnectionPropertiesNotSame(DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            var existingAdditionalProperties = DatabaseConnectionDocument.GetAdditionalProperties();
            var newAdditionalProperties = aDatabaseConfigurationDTO.AdditionalConnectionProperties;

            if (aDatabaseConfigurationDTO.AdditionalConnectionProperties.Count != existingAdditionalProperties.Count)
            {
                return true;
            }

            foreach (var existingProperty in existingAdditionalProperties)
            {
                if (!newAdditionalProperties.TryGetValue(existingProperty.Key, out var newPropertyValue))
                {
                    return true;
                }

                if (existingProperty.Value is IValueAsString valueAsString)
                {
                    // Only literal values are compared by text. A constant-backed value counts as
                    // equal whenever its reference resolves.
                    if (!newPropertyValue.Value.Equals(valueAsString.Value))
                    {
                        return true;
                    }
                }

                if (existingProperty.Value is IValueAsConstant valueAsConstant)
                {
                    if (valueAsConstant.Value == null
                        || valueAsConstant.Value.Resolve() == null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// For parts, host, database name and port are compared in turn; the port string is parsed
        /// first, so "5432" matches a stored 5432. Any other input is cast to a connection string
        /// and its value is compared.
        /// </summary>
        private bool IsConnectionInputNotSame(DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            if (DatabaseConnectionDocument.ConnectionInput is IConnectionParts connectionInput)
            {
                if (!connectionInput.Host.Equals(aDatabaseConfigurationDTO.ServerName))
                {
                    return true;
                }
                else if (!connectionInput.DatabaseName.Equals(aDatabaseConfigurationDTO.DatabaseName))
                {
                    return true;
                }
                else if (connectionInput.Port != int.Parse(aDatabaseConfigurationDTO.Port))
                {
                    return true;
                }
            }
            else if (!((IConnectionString)DatabaseConnectionDocument.ConnectionInput).Value.Equals(aDatabaseConfigurationDTO.ConnectionString))
            {
                return true;
            }
            return false;
        }
    }
}
