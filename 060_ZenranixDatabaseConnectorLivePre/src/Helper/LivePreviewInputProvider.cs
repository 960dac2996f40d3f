/*
 * Turns a database configuration into the MxDatabaseDto that the preview consumers serialize. It
 * holds connection details and query details. The connection details are a JDBC connection string,
 * credentials, the database type name and extra properties flattened to plain strings. The query
 * details are the query text, the type name and the parameters with adjusted test values.
 */
#nullable disable

using System.Collections.Generic;
using System.Web;
using Zenranix.DatabaseConnector.Library.Builder;
using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.LivePreview.Helper;

public class LivePreviewInputProvider(DatabaseConfigurationDto aDatabaseConfigurationDTO)
{
    private readonly DatabaseConfigurationDto DatabaseConfigurationDTO = aDatabaseConfigurationDTO;

    public MxDatabaseDto GetMxDatabaseInfo()
    {
        DbConnectionDetailsDto loDbConnectionDetailsDto = GetDbConnectionDetails();
        QueryDetailsDto loQueryDetailsDto = GetQueryDetails();

        return new MxDatabaseDto(loDbConnectionDetailsDto, loQueryDetailsDto);
    }

    private DbConnectionDetailsDto GetDbConnectionDetails()
    {
        string lsUserName = DatabaseConfigurationDTO.UserName;
        string lsConnectionString = JdbcConnectionStringBuilder.BuildJDBCConnectionString(DatabaseConfigurationDTO);
        string lsPassword = DatabaseConfigurationDTO.Password;
        string lsDatabaseType = DatabaseConfigurationDTO.DatabaseType.ToString();
        // Only each property's inner Value is kept, and Add throws if a key repeats.
        Dictionary<string, string> loAdditionalConnectionProperty = [];
        foreach (KeyValuePair<string, AdditionalConnectionPropertyValue>
                     loAdditionalConnectionProperties in DatabaseConfigurationDTO.AdditionalConnectionProperties)
        {
            loAdditionalConnectionProperty.Add(loAdditionalConnectionProperties.Key,
                loAdditionalConnectionProperties.Value.Value);
        }

        return new DbConnectionDetailsDto(lsUserName,
            lsPassword,
            lsConnectionString,
            lsDatabaseType,
            loAdditionalConnectionProperty);
    }

    private QueryDetailsDto GetQueryDetails()
    {
        string lsQuery = DatabaseConfigurationDTO.Query;
        string lsQueryType = DatabaseConfigurationDTO.QueryType.ToString();
        List<QueryParameterDto> loQueryParameters = GetQueryParameters();

        return new QueryDetailsDto(lsQuery, lsQueryType, loQueryParameters);
    }

    private List<QueryParameterDto> GetQueryParameters()
    {
        List<QueryParameterDto> loQueryParameters = [];
        // Parameters are changed in place, so the configuration's own objects take the new test
        // values, and a later call works on values that were already changed.
        foreach (QueryParameterDto lsQueryParameterDto in DatabaseConfigurationDTO.QueryParameters)
        {
            // The branches are exclusive and checked in order. IsNull wins over everything else,
            // so a STRING parameter flagged as null is sent as the plain text null and is not
            // encoded.
            if (lsQueryParameterDto.IsNull)
            {
                lsQueryParameterDto.TestValue = "null";
            }
            else if (lsQueryParameterDto.TestValue.Equals("null", System.StringComparison.OrdinalIgnoreCase))
            {
                // A typed test value of null in any letter case is replaced by this fixed marker,
                // so it stays distinct from the null set for IsNull parameters.
                lsQueryParameterDto.TestValue = "903be4ca-ed8b-ddcb-a339-741c4088484a";
            }
            else if (lsQueryParameterDto.DataType.Equals("STRING", System.StringComparison.OrdinalIgnoreCase))
            {
                // Only STRING values are URL-encoded; for example, a b&c becomes a+b%26c.
                lsQueryParameterDto.TestValue = HttpUtility.UrlEncode(lsQueryParameterDto.TestValue);
            }

            loQueryParameters.Add(lsQueryParameterDto);
        }

        return loQueryParameters;
    }
}
