/*
 * Checks a user-entered JDBC connection string. It acts only for non-BYOD configurations whose
 * CurrentSelection is connectionString, and every failed check throws MxValidationException with
 * code E032.
 */
using System;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Exceptions;

namespace Zenranix.DatabaseConnector.Library.Validation
{
    public static class MxDatabaseValidator
    {
        public static void IsJDBCConnectionStringValid(DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            if (aDatabaseConfigurationDTO.DatabaseType == DatabaseTypes.BYOD ||
                aDatabaseConfigurationDTO.CurrentSelection != "connectionString")
            {
                return;
            }

            if (String.IsNullOrWhiteSpace(aDatabaseConfigurationDTO.ConnectionString))
            {
                var messageDatao = new TranslationMessageDto { MessageCode = "E032" };
                throw new MxValidationException("E032", messageDatao);
            }

            if (!aDatabaseConfigurationDTO.ConnectionString.StartsWith("jdbc:"))
            {
                var messageDatao = new TranslationMessageDto { MessageCode = "E032" };
                throw new MxValidationException("E032", messageDatao);
            }

            if (!IsDatabaseTypeValid(aDatabaseConfigurationDTO))
            {
                var messageDatao = new TranslationMessageDto { MessageCode = "E032" };
                throw new MxValidationException("E032", messageDatao);
            }
        }

        private static bool IsDatabaseTypeValid(DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            // The expected subprotocol is the lowercased enum name, with MSSQL mapped to sqlserver
            // to match its JDBC URLs.
            var jdbcDBType = aDatabaseConfigurationDTO.DatabaseType.ToString().ToLower();
            if (aDatabaseConfigurationDTO.DatabaseType == DatabaseTypes.MSSQL)
            {
                jdbcDBType = "sqlserver";
            }
            var jdbcConnectionParts = aDatabaseConfigurationDTO.ConnectionString.Split(':');
            return jdbcConnectionParts.Length >= 2 && jdbcDBType.Equals(jdbcConnectionParts[1]);
        }
    }
}
