/*
 * Tests ConnectionStringParameters, which builds a driver connection string from a
 * DatabaseConfigurationDto. The fixed fields are combined with the additional and
 * connection-string property maps, and known keys are translated to driver names while unknown
 * ones pass through unchanged. The Snowflake cases show three rules: the account is taken from the
 * server name, the database field is split at a comma into database and warehouse, and key-pair
 * authentication replaces the password.
 */
using System.Collections.Generic;
using Xunit;
using Zenranix.DatabaseConnector.Library;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.Tests
{
    public class ConnectionStringParametersTests
    {
        [Fact]
        public void DriverPropertiesAreTranslatedThroughTheResourceTables()
        {
            var postgres = new DatabaseConfigurationDto
            {
                DatabaseType = DatabaseTypes.PostgreSQL,
                CurrentSelection = "connectionDetails",
                ServerName = "db1",
                Port = "5432",
                DatabaseName = "sales",
                UserName = "u",
                Password = "p"
            };
            // Both key and value are translated: SslMode becomes "SSL Mode", and "require" becomes
            // "Require".
            postgres.AdditionalConnectionProperties.Add("SslMode", new AdditionalConnectionPropertyValue { Value = "require" });
            // connectTimeout is renamed to Timeout and keeps its value.
            postgres.ConnectionStringProperties.Add("connectTimeout", "10");
            // An unknown key is passed through as "key=value", not dropped.
            postgres.ConnectionStringProperties.Add("unknownKey", "x");

            var connectionString = ConnectionStringParameters.ConnectionString(postgres);

            Assert.Contains("SSL Mode=Require", connectionString);
            Assert.Contains("Timeout=10", connectionString);
            Assert.Contains("unknownKey=x", connectionString);
        }

        [Fact]
        public void SnowflakeKeyPairAuthenticationSendsTheKeyInsteadOfThePassword()
        {
            var snowflake = new DatabaseConfigurationDto
            {
                DatabaseType = DatabaseTypes.Snowflake,
                CurrentSelection = "connectionDetails",
                ServerName = "acme.snowflakecomputing.com",
                Port = "443",
                DatabaseName = "sales,wh",
                UserName = "u",
                Password = "secret"
            };
            // The flag must be exactly lower-case "true"; see the capitalized case below.
            snowflake.AdditionalConnectionProperties.Add("IsKeyPairAuthentication", new AdditionalConnectionPropertyValue { Value = "true" });
            snowflake.AdditionalConnectionProperties.Add("PrivateKey", new AdditionalConnectionPropertyValue { Value = "KEY" });
            snowflake.AdditionalConnectionProperties.Add("Passphrase", new AdditionalConnectionPropertyValue { Value = "PASS" });

            var connectionString = ConnectionStringParameters.ConnectionString(snowflake);

            // The account is the server name without its snowflakecomputing.com suffix, and the
            // text after the comma in the database field becomes the warehouse.
            Assert.Contains("account=acme", connectionString);
            Assert.Contains("warehouse=wh", connectionString);
            Assert.Contains("authenticator=snowflake_jwt", connectionString);
            Assert.Contains("private_key=KEY", connectionString);
            // The password text never appears in the string. The assertions do not check the
            // passphrase.
            Assert.DoesNotContain("secret", connectionString);
        }

        [Fact]
        public void SnowflakeDatabaseWithoutAWarehouseConnectsWithoutOne()
        {
            // With no comma in the database name, there is no warehouse.
            var snowflake = new DatabaseConfigurationDto
            {
                DatabaseType = DatabaseTypes.Snowflake,
                CurrentSelection = "connectionDetails",
                ServerName = "acme.snowflakecomputing.com",
                Port = "443",
                DatabaseName = "sales",
                UserName = "u",
                Password = "p"
            };

            var connectionString = ConnectionStringParameters.ConnectionString(snowflake);

            Assert.Contains("db=sales", connectionString);
            Assert.DoesNotContain("warehouse", connectionString);
        }

        [Fact]
        public void KeyPairAuthenticationAndAccountNameFollowTheirExactForms()
        {
            var properties = new Dictionary<string, AdditionalConnectionPropertyValue>();
            // A missing key gives false. "True" also gives false, so the comparison is exact and
            // case-sensitive.
            Assert.False(ConnectionStringParameters.IsKeyPairAuthentication(properties));
            properties["IsKeyPairAuthentication"] = new AdditionalConnectionPropertyValue { Value = "True" };
            Assert.False(ConnectionStringParameters.IsKeyPairAuthentication(properties));
            properties["IsKeyPairAuthentication"].Value = "true";
            Assert.True(ConnectionStringParameters.IsKeyPairAuthentication(properties));

            // Only the snowflakecomputing.com suffix is stripped. The upper-case input is lowered
            // before the call, so only the lower-case suffix is exercised. Other hosts are
            // returned whole.
            Assert.Equal("abc", ConnectionStringParameters.GetSnowflakeAccountName("abc.snowflakecomputing.com"));
            Assert.Equal("abc", ConnectionStringParameters.GetSnowflakeAccountName("ABC.SNOWFLAKECOMPUTING.COM".ToLower()));
            Assert.Equal("abc.example.com", ConnectionStringParameters.GetSnowflakeAccountName("abc.example.com"));
        }
    }
}
