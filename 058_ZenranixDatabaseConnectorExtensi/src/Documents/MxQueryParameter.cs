/*
 * Copies the query parameters held in a database configuration DTO onto a database query in the
 * model. AddParametersToQuery first clears any parameters the query already has, so repeated calls
 * replace parameters rather than add duplicates. It then creates one model parameter per DTO
 * entry, using the model given to the constructor. Each parameter's type name is translated into a
 * model data type, and its SQL type name is wrapped in a new simple SQL data type object.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.DatabaseConnector.Extension.Utilities;

namespace Zenranix.DatabaseConnector.Extension.Documents;

public class MxQueryParameter(IModel aModel)
{
    private readonly IModel model = aModel;
    
    public void AddParametersToQuery(DatabaseConfigurationDto aDatabaseConfigurationDTO, IDatabaseQuery aDatabaseQuery)
    {
        if (aDatabaseQuery.GetParameters().Count > 0)
        {
            RemoveParametersFromQuery(aDatabaseQuery);
        }
        
        foreach (var dtoParameter in aDatabaseConfigurationDTO.QueryParameters)
        {
            var cpsParameter = model.Create<IQueryParameter>();
            cpsParameter.ParameterName = dtoParameter.Name;
            cpsParameter.DataType = GetParameterDataType(dtoParameter.DataType);
            var sqlDataType = model.Create<ISimpleSqlDataType>();
            sqlDataType.DataTypeName = dtoParameter.SqlDataType;
            cpsParameter.SqlDataType = sqlDataType;
            cpsParameter.DefaultValue = dtoParameter.TestValue;
            cpsParameter.EmptyValueBecomesNull = dtoParameter.IsNull;

            // Parameter mode and database-side parameter name are set only for custom queries;
            // other query types leave them unset.
            if (aDatabaseConfigurationDTO.QueryType == Zenranix.DatabaseConnector.Library.Enums.QueryTypes.CUSTOM_QUERY)
            {
                cpsParameter.Mode = MxParameterModeUtils.GetParameterMode(dtoParameter.ParameterMode);
                cpsParameter.DatabaseParameterName = dtoParameter.DatabaseParameterName;
            }

            aDatabaseQuery.AddParameter(cpsParameter);
        }
    }
    
    /// <summary>
    /// Both "INTEGER" and "LONG" map to DataType.Integer. Any other name, including lowercase
    /// spellings, throws MxSaveDocumentException with code E013 joined with the unrecognised type
    /// name.
    /// </summary>
    private static DataType GetParameterDataType(string aParameterType)
    {
        return aParameterType switch
        {
            "INTEGER" or "LONG" => DataType.Integer,
            "DECIMAL" => DataType.Decimal,
            "BOOLEAN" => DataType.Boolean,
            "DATETIME" => DataType.DateTime,
            "STRING" => DataType.String,
            _ => throw new MxSaveDocumentException(MessageUtils.JoinWithComma("E013", aParameterType))
        };
    }
    
    /// <summary>
    /// Removes each parameter that the query's GetParameters call returns.
    /// </summary>
    private static void RemoveParametersFromQuery(IDatabaseQuery aDatabaseQuery)
    {
        var parameters = aDatabaseQuery.GetParameters();
        foreach (var cpsParameter in parameters)
        {
            aDatabaseQuery.RemoveParameter(cpsParameter);
        }
    }
}
