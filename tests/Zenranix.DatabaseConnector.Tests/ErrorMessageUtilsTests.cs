/*
 * Tests ReadResourcesErrorMessage, which replaces a raw database error with a readable message
 * when it begins with a known code (an Oracle ORA code, a PostgreSQL SQLSTATE) and returns any
 * other text unchanged.
 */
using Xunit;
using Zenranix.DatabaseConnector.Library.Utilities;

namespace Zenranix.DatabaseConnector.Tests
{
    public class ErrorMessageUtilsTests
    {
        [Fact]
        public void KnownDatabaseErrorCodesAreReplacedAndOthersKept()
        {
            Assert.Equal("No listener is running at the given host and port.",
                ErrorMessageUtils.ReadResourcesErrorMessage("ORA-12541: TNS:no listener"));
            Assert.Equal("The database does not exist. Check the database name.",
                ErrorMessageUtils.ReadResourcesErrorMessage("3D000: database \"x\" does not exist"));
            // Text with no known code comes back word for word.
            Assert.Equal("E014,VARCHAR", ErrorMessageUtils.ReadResourcesErrorMessage("E014,VARCHAR"));
        }
    }
}
