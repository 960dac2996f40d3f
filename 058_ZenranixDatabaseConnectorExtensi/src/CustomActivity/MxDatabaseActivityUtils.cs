/*
 * Static helpers for the execute-database-query activity: a default result, the dialog height,
 * theme icon names, and reads of the activity's query and parameter mappings. The parameter
 * helpers compare names between the query definition and the activity's mappings. They report
 * mappings the query no longer declares, and input parameters that have been left without a value.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.DatabaseConnector.Extension.CustomActivity.DTO;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;

namespace Zenranix.DatabaseConnector.Extension.CustomActivity
{
    public static class MxDatabaseActivityUtils
    {
        public static ActivityResultDto GetUnknownActivityResult()
        {
            // Serves as a neutral result: the action type is UNKNOWN, yet IsSuccess is true.
            return new ActivityResultDto() { IsSuccess = true, ActionType = ActionTypes.UNKNOWN };
        }

        public static void ResizeActivityDialog(MxMicroflowActionViewModel aMicroflowActionViewModel, bool isUseReturnValue)
        {
            // The height is 510 with a return value and 480 without; 510 also matches the view
            // model's starting height.
            if (isUseReturnValue)
            {
                aMicroflowActionViewModel.Height = 510;
                return;
            }
            aMicroflowActionViewModel.Height = 480;
        }

        public static string GetActivityMenuIcon(bool isDarkTheme)
        {
            // Only resource names are chosen here, based on the theme.
            return isDarkTheme ? "ActivityMenuIconDark" : "ActivityMenuIconLight";
        }

        public static string GetActivityToolBoxTileIcon(bool isDarkTheme)
        {
            return isDarkTheme ? "ActivityToolboxTileIconDark" : "ActivityToolboxTileIconLight";
        }

        public static ActivtyQueryDto ReadExistingQueryData(IExecuteDatabaseQueryAction aExecuteDatabaseQueryActivity)
        {
            // The query reference and each mapping's name and expression are copied, in the
            // activity's order, into a fresh DTO.
            ActivtyQueryDto existingQueryData = new ActivtyQueryDto();
            existingQueryData.Query = aExecuteDatabaseQueryActivity.Query;
            foreach (IQueryParameterMapping queryParameterMapping in aExecuteDatabaseQueryActivity.GetParameterMappings())
            {
                ParameterMappingDto parameterMapping = new ParameterMappingDto()
                {
                    ParameterName = queryParameterMapping.ParameterName,
                    ParameterValue = queryParameterMapping.Value
                };
                existingQueryData.ParameterMappings.Add(parameterMapping);
            }
            return existingQueryData;
        }

        public static List<string> ReadAdditionalParametersFromActivity(IDatabaseQuery aDatabaseQuery, IExecuteDatabaseQueryAction aExecuteDatabaseQueryAction)
        {
            // Example: activity mappings a, b, c checked against query parameters a, b return c;
            // Except also removes duplicate names from the result.
            var queryParameterNames = aDatabaseQuery.GetParameters()
                                        .Select(queryParameter => queryParameter.ParameterName).ToList();
            var activityParameterNames = aExecuteDatabaseQueryAction.GetParameterMappings()
                                        .Select(activityParameter => activityParameter.ParameterName).ToList();
            return activityParameterNames.Except(queryParameterNames).ToList();
        }

        public static List<string> ReadMissingParameterFromActivity(IDatabaseQuery aDatabaseQuery, IExecuteDatabaseQueryAction aExecuteDatabaseQueryAction)
        {
            // Output-mode parameters are left out, so only non-output parameters can be reported
            // as missing.
            var queryParameterNames = aDatabaseQuery.GetParameters()
                                        .Where(queryParameter => queryParameter.Mode != QueryParameterMode.Output)
                                        .Select(queryParameter => queryParameter.ParameterName).ToList();
            // ToDictionary throws if two mappings share a parameter name.
            Dictionary<string, IMicroflowExpression> activityParameterValues = aExecuteDatabaseQueryAction.GetParameterMappings()
                                        .ToDictionary(activityQueryParameterMapping => activityQueryParameterMapping.ParameterName,
                                                      activityQueryParameterMapping => activityQueryParameterMapping.Value);
            List<string> missingParameters = new List<string>();
            foreach (string parameterName in queryParameterNames)
            {
                // A parameter is missing when it has no mapping or its mapping's value is null;
                // for example, query inputs a and b with a mapped to null give a and b.
                if (!activityParameterValues.ContainsKey(parameterName) || activityParameterValues[parameterName] == null)
                {
                    missingParameters.Add(parameterName);
                }
            }
            return missingParameters;
        }
    }
}
