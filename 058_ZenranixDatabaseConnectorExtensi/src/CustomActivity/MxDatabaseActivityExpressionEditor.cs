/*
 * Edits the parameter mappings of an execute-database-query microflow activity through Studio Pro
 * model transactions. OpenExpressionEditor finds the named parameter on the query and shows the
 * expression editor with the currently mapped expression. If the user confirms, it writes the
 * result back, creating a mapping when none exists, and returns the new expression text. The other
 * methods keep the mappings in line with the selected query: they drop mappings for parameters the
 * query no longer has, replace all mappings when a query is chosen, and restore the saved query
 * and mappings on cancel.
 */
using Zenranix.DatabaseConnector.Extension.CustomActivity.DTO;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Services.UI;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.UI.Microflows;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.DatabaseConnector.Extension.CustomActivity
{
    public class MxDatabaseActivityExpressionEditor
    {
        public ActivityResultDto OpenExpressionEditor(IDatabaseQuery aDatabaseQuery, QueryParameterDto aInputQueryParameter, IExecuteDatabaseQueryAction aExecuteDatabaseQueryActivity)
        {
            // Null when the query has no parameter with this name; the editor is then not shown
            // and an unknown result is returned.
            var queryParameter = MxExpressionEditorUtils.GetQueryParameterModel(aDatabaseQuery, aInputQueryParameter.Name);
            if (queryParameter == null)
            {
                return MxDatabaseActivityUtils.GetUnknownActivityResult();
            }

            // The mapping is null if the activity has not mapped this parameter yet, so the editor
            // opens with a null expression.
            var activityQueryParameterMapping = MxExpressionEditorUtils.GetQueryParameterMappingFromActivity(aInputQueryParameter.Name, aExecuteDatabaseQueryActivity);
            var expression = activityQueryParameterMapping?.Value;
            // The expression context is built from the parameter's data type.
            var editExpressionResult = StudioProUiServices.MicroflowExpressionEditorService.ShowExpressionEditor("", expression, aExecuteDatabaseQueryActivity.CreateExpressionContext(new[] { queryParameter.DataType }));
            if (!editExpressionResult.IsCanceled)
            {
                // The using disposes the transaction; if the update throws, Commit is never
                // reached.
                using var transaction = ExtensionState.GetInstance.Model.StartTransaction("Started");
                UpdateExpressionResultInParameterMapping(editExpressionResult, activityQueryParameterMapping, aInputQueryParameter.Name, aExecuteDatabaseQueryActivity);
                transaction.Commit();

                return new ActivityResultDto
                {
                    IsSuccess = true,
                    ActionType = ActionTypes.OpenExpressionEditor,
                    QueryParameterDTOList = new List<QueryParameterDto>
                    {
                        new QueryParameterDto()
                        {
                            // TestValue carries the edited expression text, or null when the
                            // editor returned no expression.
                            Name = queryParameter.ParameterName,
                            DataType = queryParameter.DataType.ToString(),
                            TestValue = editExpressionResult.Expression != null? editExpressionResult.Expression.Text : null,
                        }
                    }
                };
            }
            // Cancelling the editor leaves the model unchanged.
            return MxDatabaseActivityUtils.GetUnknownActivityResult();
        }

        /// <summary>
        /// Overwrites an existing mapping's value even when the expression is null. A new mapping
        /// gets a value only if one was returned, and it is then added to the activity.
        /// </summary>
        private void UpdateExpressionResultInParameterMapping(EditMicroflowExpressionResult expressionResult, IQueryParameterMapping activityQueryParameterMapping, string aName, IExecuteDatabaseQueryAction aExecuteDatabaseQueryActivity)
        {
            if (activityQueryParameterMapping != null)
            {
                activityQueryParameterMapping.Value = expressionResult.Expression;
            }
            else
            {
                var queryParameterMapping = ExtensionState.GetInstance.Model.Create<IQueryParameterMapping>();
                queryParameterMapping.ParameterName = aName;
                if (expressionResult.Expression != null)
                {
                    queryParameterMapping.Value = expressionResult.Expression;
                }
                aExecuteDatabaseQueryActivity.AddParameterMapping(queryParameterMapping);
            }
        }

        /// <summary>
        /// Returns true only when mappings were removed. It returns false when the query reference
        /// does not resolve or no mapping is stale. Example: query parameters {a, b} and mappings
        /// {a, c} remove c and return true.
        /// </summary>
        public bool CleanDeletedParameterFromActivity(IExecuteDatabaseQueryAction aExecuteDatabaseQueryActivity)
        {
            var selectedQuery = aExecuteDatabaseQueryActivity.Query.Resolve();
            if (selectedQuery == null)
            {
                return false;
            }
            var queryParameterNameList = selectedQuery.GetParameters().Select(queryParameter => queryParameter.ParameterName).ToList();
            // The mappings are copied to lists before the loop removes them from the activity.
            var invalidParameterMappings = aExecuteDatabaseQueryActivity.GetParameterMappings().ToList().Where(mapping => !queryParameterNameList.Contains(mapping.ParameterName)).ToList();

            if (invalidParameterMappings.Count == 0)
            {
                return false;
            }

            var transaction = ExtensionState.GetInstance.Model.StartTransaction("Clean activity parameter");
            foreach (var invalidParameterMapping in invalidParameterMappings)
            {
                aExecuteDatabaseQueryActivity.RemoveParameterMapping(invalidParameterMapping);
            }
            transaction.Commit();

            return true;
        }

        /// <summary>
        /// Clears every existing mapping before pointing the activity at the new query by qualified
        /// name, so no mapping from the previous query remains.
        /// </summary>
        public void SetPopulatedQueryDataIntoActivity(IDatabaseQuery aDatabaseQuery, IExecuteDatabaseQueryAction aExecuteDatabaseQueryActivity)
        {
            var transaction = ExtensionState.GetInstance.Model.StartTransaction("Clean activity parameter");
            RemoveParameterMapping(aExecuteDatabaseQueryActivity);
            aExecuteDatabaseQueryActivity.Query = aDatabaseQuery.QualifiedName;
            transaction.Commit();
        }

        private void RemoveParameterMapping(IExecuteDatabaseQueryAction aExecuteDatabaseQueryActivity)
        {
            // ToList takes a snapshot so that removing mappings does not change the sequence being
            // iterated.
            foreach (var parameterMapping in aExecuteDatabaseQueryActivity.GetParameterMappings().ToList())
            {
                aExecuteDatabaseQueryActivity.RemoveParameterMapping(parameterMapping);
            }
        }

        /// <summary>
        /// There are three cases. With no saved query, the activity is treated as new and cleared.
        /// With nothing modified, nothing is written. Otherwise the saved query and mappings
        /// replace the current ones.
        /// </summary>
        internal void ResetActivityDataOnCancel(ActivtyQueryDto aExistingQueryData, IExecuteDatabaseQueryAction aExecuteDatabaseQueryActivity)
        {
            if (aExistingQueryData == null || aExistingQueryData.Query == null)
            {
                ResetNewActivityOnCancel(aExecuteDatabaseQueryActivity);
                return;
            }
            // Returning here avoids opening a transaction when there is nothing to undo.
            if (!MxExpressionEditorUtils.IsQueryOrDataModified(aExistingQueryData, aExecuteDatabaseQueryActivity))
            {
                return;
            }
            var transaction = ExtensionState.GetInstance.Model.StartTransaction("Reset activity on cancel");
            RemoveParameterMapping(aExecuteDatabaseQueryActivity);
            aExecuteDatabaseQueryActivity.Query = aExistingQueryData.Query;

            // Recreates each saved mapping as a new model object rather than reattaching the old
            // ones.
            foreach (var parameterMap in aExistingQueryData.ParameterMappings)
            {
                var queryParameterMapping = ExtensionState.GetInstance.Model.Create<IQueryParameterMapping>();
                queryParameterMapping.ParameterName = parameterMap.ParameterName;
                queryParameterMapping.Value = parameterMap.ParameterValue;
                aExecuteDatabaseQueryActivity.AddParameterMapping(queryParameterMapping);
            }
            transaction.Commit();

        }

        /// <summary>
        /// Used when the activity had no query before the dialog opened; both the query reference
        /// and all mappings are cleared.
        /// </summary>
        private void ResetNewActivityOnCancel(IExecuteDatabaseQueryAction aExecuteDatabaseQueryActivity)
        {
            var transaction = ExtensionState.GetInstance.Model.StartTransaction("Reset activity on cancel");
            aExecuteDatabaseQueryActivity.Query = null;
            RemoveParameterMapping(aExecuteDatabaseQueryActivity);
            transaction.Commit();
        }
    }
}
