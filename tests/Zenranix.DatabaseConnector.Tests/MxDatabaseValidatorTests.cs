/*
 * Checks that IsJDBCConnectionStringValid throws MxValidationException with code E032, in both its
 * message and its translation DTO, when a typed connection string lacks the exact JDBC prefix of
 * the chosen database type. It also checks that matching strings, the BYOD type and configurations
 * entered as connection details pass without an exception.
 */
using Xunit;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.Library.Validation;

namespace Zenranix.DatabaseConnector.Tests
{
    public class MxDatabaseValidatorTests
    {
        /// <summary>
        /// Uses the connectionString selection so that the string itself is validated; with
        /// connectionDetails no string is checked, as the second test shows.
        /// </summary>
        private static DatabaseConfigurationDto Typed(DatabaseTypes aType, string aConnectionString)
        {
            return new DatabaseConfigurationDto
            {
                DatabaseType = aType,
                CurrentSelection = "connectionString",
                ConnectionString = aConnectionString
            };
        }

        /// <summary>
        /// Each row fails for a different reason: empty text, no jdbc: scheme, upper-case JDBC (so
        /// the match is case-sensitive), a mysql URL under PostgreSQL, and mssql where sqlserver is
        /// expected.
        /// </summary>
        [Theory]
        [InlineData(DatabaseTypes.MySQL, "")]
        [InlineData(DatabaseTypes.MySQL, "mysql://db1:3306/sales")]
        [InlineData(DatabaseTypes.MySQL, "JDBC:mysql://db1:3306/sales")]
        [InlineData(DatabaseTypes.PostgreSQL, "jdbc:mysql://db1:3306/sales")]
        [InlineData(DatabaseTypes.MSSQL, "jdbc:mssql://db1:1433")]
        public void BadConnectionStringIsRejectedWithE032(DatabaseTypes aType, string aConnectionString)
        {
            var exception = Assert.Throws<MxValidationException>(() => MxDatabaseValidator.IsJDBCConnectionStringValid(Typed(aType, aConnectionString)));
            Assert.Equal("E032", exception.Message);
            Assert.Equal("E032", exception.translationMessageDto.MessageCode);
        }

        [Fact]
        public void MatchingConnectionStringsAndOtherSelectionsPass()
        {
            MxDatabaseValidator.IsJDBCConnectionStringValid(Typed(DatabaseTypes.MSSQL, "jdbc:sqlserver://db1:1433;databaseName=x"));
            MxDatabaseValidator.IsJDBCConnectionStringValid(Typed(DatabaseTypes.Oracle, "jdbc:oracle:thin:@//db1:1521/x"));
            // BYOD is accepted whatever the string holds.
            MxDatabaseValidator.IsJDBCConnectionStringValid(Typed(DatabaseTypes.BYOD, "anything"));
            // Connection details with no connection string at all pass, because only the
            // connectionString selection has its string checked.
            MxDatabaseValidator.IsJDBCConnectionStringValid(new DatabaseConfigurationDto
            {
                DatabaseType = DatabaseTypes.MySQL,
                CurrentSelection = "connectionDetails"
            });
        }
    }
}
