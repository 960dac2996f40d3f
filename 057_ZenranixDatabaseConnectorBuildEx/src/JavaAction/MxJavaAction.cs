/*
 * Fills in the parameter mappings of a Java action call that stands in for a
 * query-external-database activity. SetJavaActionParameters finds the activity's query and its
 * connection document, then adds the connection details, the SQL text and the query parameters as
 * string literals. For query-style Java actions it also adds the column mapping and the output
 * entity. Every mapping is created through the shared IModel and added by
 * AddJavaActionParameterMapping, which throws when the Java action has no parameter of the
 * expected name.
 */
using Zenranix.DatabaseConnector.BuildExtension.Constants;
using Zenranix.DatabaseConnector.BuildExtension.DTO;
using Zenranix.DatabaseConnector.BuildExtension.Utilities;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.CodeActions;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.JavaActions;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.DatabaseConnector.BuildExtension.JavaAction
{
	public class MxJavaAction
	{
		private readonly IMicroflowExpressionService MicroflowExpressionService;
		private readonly IModel Model;

		public MxJavaAction(
			IMicroflowExpressionService aMicroflowExpressionService,
			IModel aModel
		)
		{
			this.MicroflowExpressionService = aMicroflowExpressionService;
			this.Model = aModel;
		}

		/// <summary>
		/// Returns without adding any mapping when the query or its connection cannot be resolved.
		/// Throws TorreTixParameterException if the called Java action lacks one of the expected
		/// parameters.
		/// </summary>
		public void SetJavaActionParameters(IExecuteDatabaseQueryAction aCustomActivityAction, IActionActivity aCustomActivity, IJavaActionCallAction aDbJavaActionCall, List<IDocument> allDatabaseConnectionDocuments)
		{
			// Query is dereferenced without a null check, so the activity must have a query
			// reference; only an unresolved reference returns early.
			IDatabaseQuery? query = aCustomActivityAction.Query.Resolve();
			if (query == null)
			{
				return;
			}

			string connectionDocumentName = BuildUtils.GetQualifiedDocumentName(aCustomActivityAction.Query.FullName);

			//select the correct connection, since aCustomActivityAction does not have reference to connection
			IDatabaseConnection? dbConnection = null;
			// The list must hold only IDatabaseConnection documents, because Cast throws on any
			// other element; the first document whose full name matches wins.
			foreach (var connectionDocument in allDatabaseConnectionDocuments.Cast<IDatabaseConnection>())
			{
				if (string.Equals(connectionDocument.QualifiedName.FullName, connectionDocumentName))
				{
					dbConnection = connectionDocument;
					break;
				}
			}

			if (dbConnection == null)
			{
				return;
			}

			// The resolved Java action defines which parameters exist, while the new mappings are
			// added to the activity's own call action below.
			var javaAction = aDbJavaActionCall.JavaAction.Resolve();
			var newActivity = (IJavaActionCallAction)aCustomActivity.Action;

			// Each JSON value is wrapped in single quotes to form a microflow string literal
			// expression.
			string dbDetailsJson = BuildUtils.PrepareDbDetailsJson(dbConnection);

			this.AddJavaActionParameterMapping<IBasicCodeActionParameterValue>(ITorreTixConstants.PARAMETER_DB_DETAILS, javaAction, newActivity, value =>
			{
				value.Argument = MicroflowExpressionService.CreateFromString(string.Concat("'", dbDetailsJson, "'"));
			});

			// The SQL is rewritten for the connection's database type, then passed through
			// ReplaceSingleQuote, before it is quoted.
			string replacedQuery = BuildUtils.ReplaceSingleQuote(BuildUtils.ReplaceQueryParameters(dbConnection.DatabaseType, query));
			this.AddJavaActionParameterMapping<IBasicCodeActionParameterValue>(ITorreTixConstants.PARAMETER_SQL, javaAction, newActivity, value =>
			{
				value.Argument = MicroflowExpressionService.CreateFromString(string.Concat("'", replacedQuery, "'"));
			});

			// The query parameters are serialised together with the activity's parameter mappings,
			// so the values mapped in the editor reach the Java action.
			string queryParametersJson = BuildUtils.PrepareParameterJson(query.Query, query.GetParameters(), aCustomActivityAction.GetParameterMappings());
			this.AddJavaActionParameterMapping<IBasicCodeActionParameterValue>(ITorreTixConstants.PARAMETER_QUERY_PARAMETERS, javaAction, newActivity, value =>
			{
				value.Argument = MicroflowExpressionService.CreateFromString(string.Concat("'", queryParametersJson, "'"));
			});

			// Only ExecuteQuery, ExecuteCallableQuery and ExecuteCallable get columnMapping and
			// OutputEntity; the two statement actions do not.
			if (javaAction.QualifiedName.FullName.Equals(ITorreTixConstants.JAVA_ACTION_TO_CALL_EXECUTE_QUERY) ||
			javaAction.QualifiedName.FullName.Equals(ITorreTixConstants.JAVA_ACTION_TO_CALL_EXECUTE_CALLABLE_QUERY) ||
			javaAction.QualifiedName.FullName.Equals(ITorreTixConstants.JAVA_ACTION_TO_CALL_EXECUTE_CALLABLE))
			{
				AddAdditionalJavaActionParametersForExecuteQuery(query, javaAction, newActivity);
			}
		}

		private void AddAdditionalJavaActionParametersForExecuteQuery(IDatabaseQuery aDatabaseQuery, IJavaAction aJavaAction,
		IJavaActionCallAction aJavaActionCallAction)
		{
			// One DTO is built per table mapping, in table-mapping order, which
			// GetCallableColumnMappingJson relies on.
			IList<ColumnMappingDto> columnMappingList = new List<ColumnMappingDto>();
			foreach (var tableMapping in aDatabaseQuery.GetTableMappings())
			{

				ColumnMappingDto columnMappingDto = new ColumnMappingDto
				{
					EntityName = tableMapping.Entity.FullName,
					ColumnAttributeMapping = BuildUtils.PrepareColumnMappingDictionary(tableMapping.GetColumns())
				};
				columnMappingList.Add(columnMappingDto);
			}

			// The query must have at least one table mapping, and the first one alone forms the
			// column mapping for non-callable queries.
			string columnMappingJson = columnMappingList[0].GetJson();

			//For callable query, implementation of columnMapping is different.
			if (aDatabaseQuery.QueryType == QueryType.Callable)
			{
				columnMappingJson = GetCallableColumnMappingJson(columnMappingList);

			}
			this.AddJavaActionParameterMapping<IBasicCodeActionParameterValue>(ITorreTixConstants.PARAMETER_COLUMN_MAPPING, aJavaAction, aJavaActionCallAction, value =>
			{
				value.Argument = MicroflowExpressionService.CreateFromString(string.Concat("'", columnMappingJson, "'"));
			});

			// The output entity is always the entity of the first table mapping, matching the type
			// chosen in GetDefinedVariable.
			var outputEntityParameterValue = this.Model.Create<IEntityTypeCodeActionParameterValue>();
			outputEntityParameterValue.Entity = aDatabaseQuery.GetTableMappings()[0].Entity;
			// A null setter adds the mapping without a value; the entity value is then assigned to
			// the mapping that is already attached to the activity.
			this.AddJavaActionParameterMapping<IEntityTypeCodeActionParameterValue>(ITorreTixConstants.PARAMETER_OUTPUT_ENTITY, aJavaAction, aJavaActionCallAction, null).ParameterValue = outputEntityParameterValue;
		}

		private string GetCallableColumnMappingJson(IList<ColumnMappingDto> columnMappingDtoList)
		{
			CallableColumnMapping callableColumnMapping = new CallableColumnMapping();
			// For example, with mappings A, B and C, OutputEntity is A and ResultSetEntityList is
			// [B, C].
			callableColumnMapping.OutputEntity = columnMappingDtoList[0];
			for (int i = 1; i < columnMappingDtoList.Count; i++)
			{
				callableColumnMapping.ResultSetEntityList.Add(columnMappingDtoList[i]);
			}
			return callableColumnMapping.GetJson();
		}

		private IJavaActionParameterMapping AddJavaActionParameterMapping<T>(string aParameterName, IJavaAction aNewToCallJavaAction, IJavaActionCallAction aDummyActivity, Action<T>? valueSetter) where T : class, ICodeActionParameterValue
		{
			// The name comparison is exact and case-sensitive. A missing parameter throws
			// TorreTixParameterException before any mapping is created, so mappings added earlier
			// in the same call stay on the activity.
			var parameter = aNewToCallJavaAction.GetActionParameters().FirstOrDefault(p => p.Name == aParameterName);

			if (parameter == null)
			{
				throw new TorreTixParameterException("Parameter not found " + aParameterName);
			}

			var parameterMapping = this.Model.Create<IJavaActionParameterMapping>();
			parameterMapping.Parameter = parameter.QualifiedName;

			// The value object is created from the model, filled by the caller's setter, and only
			// then attached to the mapping.
			if (valueSetter != null)
			{
				var parameterValue = this.Model.Create<T>();
				valueSetter(parameterValue);
				parameterMapping.ParameterValue = parameterValue;
			}

			// The mapping is added to the activity before it is returned, so callers may still
			// change it afterwards.
			aDummyActivity.AddParameterMapping(parameterMapping);

			return parameterMapping;
		}
	}
}
