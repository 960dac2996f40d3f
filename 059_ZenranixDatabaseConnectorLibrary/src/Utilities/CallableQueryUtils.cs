/*
 * Extracts the stored procedure name from an EXEC or CALL statement after stripping SQL comments,
 * and returns an empty string for any other query.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Zenranix.DatabaseConnector.Library.Utilities
{
    public static class CallableQueryUtils
    {
        public static string ParseAndGetCallableStatement(string aQuery)
        {
            var query = RemoveCommentsFromQuery(aQuery);
            string storedProcedureName;
            // The prefix test is case-insensitive and looks only at the first characters, so
            // EXECUTE proc also takes this branch and yields proc.
            if (query.StartsWith("exec", StringComparison.OrdinalIgnoreCase))
            {
                storedProcedureName = ParseAndGetCallableStatementBeginsWithExec(query);
            }
            else if (query.StartsWith("call", StringComparison.OrdinalIgnoreCase))
            {
                storedProcedureName = ParseAndGetCallableStatementBeginsWithCall(query);
            }
            else
            {
                storedProcedureName = string.Empty;
            }

            return storedProcedureName;
        }

        private static string ParseAndGetCallableStatementBeginsWithExec(string aQuery)
        {
            aQuery = aQuery.Trim(';');
            // EXEC dbo.GetUsers @id = 1; gives dbo.GetUsers, and a bare EXEC returns the statement
            // itself.
            var parts = aQuery.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length > 1)
            {
                return parts[1];
            }

            return aQuery;
        }

        private static string ParseAndGetCallableStatementBeginsWithCall(string aQuery)
        {
            // Takes the first run after call that has no whitespace or parentheses, so CALL
            // my_proc(1, 2) gives my_proc.
            var pattern = new Regex(@"(?:call)\s*([^\s\(\)]+)",
                RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

            var m = pattern.Match(aQuery);

            if (m.Success && !String.IsNullOrWhiteSpace(m.Groups[1].Value)) return m.Groups[1].Value;

            return aQuery;
        }
        
        private static string RemoveCommentsFromQuery(string aQuery)
        {
            // This regex removes block (/* ... */ ) and line comments (-- ...) from the query.
            string queryCommentsRemovedPattern = @"(\/\*[\s\S]*?\*\/|--.*)";
            return Regex.Replace(aQuery, queryCommentsRemovedPattern, "").Trim();
        }
        
    }
}
