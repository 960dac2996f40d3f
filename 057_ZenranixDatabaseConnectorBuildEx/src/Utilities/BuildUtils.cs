/*
 * Static helpers turn a database query and connection from the model into strings used at build
 * time. Query text has its comments stripped and named {parameter} placeholders replaced by "?".
 * Separate JSON is built for the connection details and for the parameters, which are keyed by
 * their 1-based position in the query. Most values are wrapped as '+(...)+' so that they splice
 * into a surrounding quoted expression string. GetJavaActionToReplace classifies a query as
 * select, callable or statement and picks the matching Java action from the
 * ExternalDatabaseConnector module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Zenranix.DatabaseConnector.BuildExtension.DTO;
using Zenranix.DatabaseConnector.BuildExtension.Properties;

using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.Library.Utilities;

using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.JavaActions;
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;

namespace Zenranix.DatabaseConnector.BuildExtension.Utilities;

public static class BuildUtils
{
    public static string GetQualifiedDocumentName(string aSelectedQueryFullName)
    {
        // Drops the last dot-separated part, so "Mod.Folder.Query" gives "Mod.Folder"; a name with
        // no dot gives -1 and Substring throws.
        var split = aSelectedQueryFullName.LastIndexOf(".");
        return aSelectedQueryFullName.Substring(0, split);
    }

    public static Dictionary<string, string> PrepareColumnMappingDictionary(IReadOnlyList<IColumnMapping> aColumnMappings)
    {
        // Two mappings with the same column name make ToDictionary throw.
        return aColumnMappings.ToDictionary(columnMapping => columnMapping.ColumnName, columnMapping => columnMapping.Attribute.Name);
    }

    public static String ReplaceSingleQuote(String aQuery)
    {
        // Doubles each single quote, so "it's" becomes "it''s".
        return aQuery.Replace("'", "''");
    }

    public static string ReplaceQueryParameters(string aDatabaseType, IDatabaseQuery aDatabaseQuery)
    {
        var query = aDatabaseQuery.Query;
        var queryParameters = aDatabaseQuery.GetParameters();
        // Comments are removed first, so placeholders inside comments are never replaced.
        query = RemoveCommentsFromQuery(query);
        foreach (var queryParameter in queryParameters)
        {
            // Matches the placeholder case-insensitively: with parameter Id, "where id = {ID}"
            // becomes "where id = ?".
            query = Regex.Replace(query, @"\{" + queryParameter.ParameterName + @"\}", "?", RegexOptions.IgnoreCase);
        }

        if (query.StartsWith("call", StringComparison.OrdinalIgnoreCase))
        {
            // For MSSQL only, a call is wrapped in braces, so "call p(?)" becomes "{call p(?)}".
            if (aDatabaseType.Equals(DatabaseTypes.MSSQL.ToString()))
            {
                query = '{' + query + '}';
            }
        }
        
        return query;
    }

    private static string RemoveCommentsFromQuery(string aQuery)
    {
        // Block comments are matched lazily and may span lines; "--" comments run to the end of
        // their line.
        const string pattern = @"(\/\*[\s\S]*?\*\/|--.*)";
        return Regex.Replace(aQuery, pattern, "").Trim();
    }


    public static string PrepareDbDetailsJson(IDatabaseConnection aDatabaseConnection)
    {
        // A null password becomes an empty string rather than a wrapped expression.
        string password = aDatabaseConnection.Password == null ? "" : $"'+(@{aDatabaseConnection.Password})+'";
        DbDetailsDto dbDetailsDto = new()
        {
            UserName = $"'+(@{aDatabaseConnection.UserName})+'",
            DatabaseType = aDatabaseConnection.DatabaseType,
            ConnectionString = $"'+(@{aDatabaseConnection.ConnectionString})+'",
            Password = password,
            AdditionalProperties =
                GetAdditionalConnectionProperties(aDatabaseConnection.GetAdditionalProperties())
        };
        return JsonUtils.GetJson(dbDetailsDto);
    }

    private static Dictionary<string, string?> GetAdditionalConnectionProperties(IReadOnlyList<IAdditionalProperty> aAdditionalProperties)
    {
        var additionalProperties = new Dictionary<string, string?>();
        foreach (var additionalProperty in aAdditionalProperties)
        {
            // A constant value whose Value is null is left out entirely; any non-constant value is
            // cast to IValueAsString and used as literal text.
            if (additionalProperty.Value is IValueAsConstant aValueAsConstant)
            {
                if (aValueAsConstant.Value != null)
                {
                    // Add throws if two properties share a key.
                    additionalProperties.Add(additionalProperty.Key,$"'+(@{aValueAsConstant.Value})+'");
                }
            }
            else
            {
                additionalProperties.Add(additionalProperty.Key, ((IValueAsString)additionalProperty.Value). Value);
            }
        }
        return additionalProperties;
    }

    /// <summary>
    /// Placeholders are numbered by order of appearance starting at 1, and a name with no matching
    /// parameter is skipped but still uses a number. For example, in "a={A} and b={x} and c={B}"
    /// with parameters A and B, the keys are 1 and 3. A placeholder that repeats gets a separate
    /// entry at each position.
    /// </summary>
    public static string PrepareParameterJson(string aQuery,
        IReadOnlyList<IQueryParameter> aQueryParameters,
        IReadOnlyList<IQueryParameterMapping> aQueryParameterMappings
    )
    {
        Dictionary<int, ParameterDto> valueDetails = new Dictionary<int, ParameterDto>();
        aQuery = RemoveCommentsFromQuery(aQuery);
        // Strips the outer braces of a "{call ...}" query so they are not matched as a parameter
        // placeholder.
        if (aQuery.StartsWith("{") && aQuery.EndsWith("}"))
        {
            aQuery = aQuery.Trim('{', '}');
        }

        var foundParameters = Regex.Matches(aQuery, @"\{(.*?)\}")
            .Cast<Match>()
            .Select(match => match.Groups[1].Value).ToList();

        // Keys are lowercased, so two parameters differing only in case make ToDictionary throw.
        Dictionary<string, IQueryParameter> dictionaryOfQueryParameters = aQueryParameters
            .ToDictionary(queryParameter => queryParameter.ParameterName.ToLower(),
                queryParameter => queryParameter
            );
        
        for (int i = 0; i < foundParameters.Count; i++)
        {
            var parameterName = foundParameters[i].ToLower();
            var foundParameter = dictionaryOfQueryParameters.TryGetValue(parameterName, out var queryParameter);
            if (foundParameter)
            {
                // With no mapping, the expression is null and concatenates as empty text.
                IMicroflowExpression? parameterValue = ReadParameterValue(parameterName, aQueryParameterMappings);
                GetParameterDTO(valueDetails, i+1, queryParameter!, parameterValue);
            }
        }

        return JsonUtils.GetJson(valueDetails);
    }

    private static void GetParameterDTO(Dictionary<int, ParameterDto> aDictionary,
        int aIndex,
        IQueryParameter aQueryParameter,
        IMicroflowExpression? aParamValue)
    {
        var dataType = aQueryParameter.DataType.ToString().ToUpper();
        ParameterDto dto = new ParameterDto();
        dto.Name = aQueryParameter.ParameterName;
        dto.DataType = dataType;
        dto.SqlDataType = aQueryParameter.SqlDataType.DataTypeName;
        dto.ParameterMode = aQueryParameter.Mode.ToString();
        dto.DatabaseParameterName = aQueryParameter.DatabaseParameterName;
        // Out parameters get a DTO without a Value.
        if (!aQueryParameter.Mode.Equals(QueryParameterMode.Out))
        {
            switch (dataType)
            {
                // Null stays null; otherwise the date becomes an epoch number through
                // dateTimeToEpoch.
                case "DATETIME":
                    dto.Value = "'+(if (" + aParamValue + ") = NULL then NULL else dateTimeToEpoch(" + aParamValue +
                                "))+'";
                    break;
                case "BOOLEAN":
                    dto.Value = "'+toString(" + aParamValue + ")+'";
                    break;
                // Null stays null, the literal text 'null' is swapped for a fixed token, and any
                // other value is URL-encoded.
                case "STRING":
                    dto.Value = "'+(if (" + aParamValue + ") = NULL then NULL else (if (" + aParamValue +
                                ") = 'null' then '903be4ca-ed8b-ddcb-a339-741c4088484a' else (urlEncode(" +
                                aParamValue + "))))+'";
                    break;
                case "INTEGER":
                case "DECIMAL":
                    dto.Value = "'+(" + aParamValue + ")+'";
                    break;
                default:
                    // Any other data type stops the build with an exception.
                    throw new TorreTixParameterException("Datatype '" + dataType + "' is not supported.");
            }
        }

        aDictionary.Add(aIndex, dto);
    }

    private static IMicroflowExpression? ReadParameterValue(string aParameterName,
        IReadOnlyList<IQueryParameterMapping> aQueryParameterMappings)
    {
        foreach (var queryParameterMapping in aQueryParameterMappings)
        {
            // Case-insensitive, and the first matching mapping wins.
            if (queryParameterMapping.ParameterName.Equals(aParameterName, StringComparison.OrdinalIgnoreCase))
            {
                return queryParameterMapping.Value;
            }
        }

        return null;
    }
    
    public static IJavaAction GetJavaActionToReplace(IModel aModel, IExecuteDatabaseQueryAction aExecuteDatabaseQueryAction)
    {
        var query = aExecuteDatabaseQueryAction.Query.Resolve();
        var normalizedQuery = query.Query.ToLower();
        normalizedQuery = RemoveCommentsFromQuery(normalizedQuery);

        // && binds tighter than ||, so any query starting with "with " counts as a select; "select
        // a into b from t" does not. The text is lowercased and trimmed before these checks.
        int isSelectQuery = normalizedQuery.StartsWith("select ") && !normalizedQuery.Contains(" into ") || normalizedQuery.StartsWith("with ") ? 1 : 0;
        var tableMappings = query.GetTableMappings();
        var firstTableMapping = tableMappings.Count > 0 ? tableMappings[0] : null;

        // Only non-select queries can be routed to a callable action.
        if (isSelectQuery == 0 && IsCallable((QueryTypes)query.QueryType, normalizedQuery))
        {
            return GetCallableJavaAction(aModel, firstTableMapping, query.QueryType);
        }

        return GetQueryJavaAction(aModel, firstTableMapping);
    }
    
    private static IJavaAction GetQueryJavaAction(IModel aModel, ITableMapping? aTableMapping)
    {
        // Only the first table mapping matters: if one exists, ExecuteQuery is chosen, otherwise
        // ExecuteStatement.
        return aTableMapping != null
            ? aModel.ToQualifiedName<IJavaAction>("ExternalDatabaseConnector.ExecuteQuery").Resolve() ?? throw new MxNotFoundException(BuildErrorMessages.DBC_JavaAction_Execute_Query_NotFound)
            : aModel.ToQualifiedName<IJavaAction>("ExternalDatabaseConnector.ExecuteStatement").Resolve() ?? throw new MxNotFoundException(BuildErrorMessages.DBC_JavaAction_Execute_Statement_NotFound);
    }
    
    private static IJavaAction GetCallableJavaAction(IModel aModel, ITableMapping? aTableMapping, int aQueryType)
    {
        // An explicit Callable type ignores the table mapping; inferred callables split on it
        // instead.
        if (aQueryType == (int)QueryTypes.Callable)
        {
            return aModel.ToQualifiedName<IJavaAction>("ExternalDatabaseConnector.ExecuteCallable").Resolve() ?? throw new MxNotFoundException(BuildErrorMessages.DBC_JavaAction_Execute_Callable_NotFound);
        }
        
        return aTableMapping != null
            ? aModel.ToQualifiedName<IJavaAction>("ExternalDatabaseConnector.ExecuteCallableQuery").Resolve() ?? throw new MxNotFoundException(BuildErrorMessages.DBC_JavaAction_Execute_Callable_Query_NotFound)
            : aModel.ToQualifiedName<IJavaAction>("ExternalDatabaseConnector.ExecuteCallableStatement").Resolve() ?? throw new MxNotFoundException(BuildErrorMessages.DBC_JavaAction_Execute_Callable_Statement_NotFound);
    }

    private static bool IsCallable(QueryTypes queryType, string query)
    { 
        if (queryType == QueryTypes.Inferred)
        {
            // Matches "{call", "{exec" or "{execute" at the start, or call/exec/execute as a whole
            // word anywhere. "exec dbo.p" matches, while "calls" does not, because of the word
            // boundaries.
            string pattern = "^\\s*{(call|exec(?:ute)?)|\\b(call|exec(?:ute)?)\\b";

            return Regex.IsMatch(query, pattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
        }
        return queryType == QueryTypes.Callable;
    }
}
