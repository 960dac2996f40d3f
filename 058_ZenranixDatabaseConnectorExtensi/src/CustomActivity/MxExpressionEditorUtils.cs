/*
 * Lookup and comparison helpers for editing the query activity's expressions. The two lookups scan
 * linearly and return the first item whose parameter name equals the given name exactly, or null
 * if there is none. IsQueryOrDataModified compares a snapshot from ReadExistingQueryData with the
 * activity's current query and its non-null parameter texts.
 */
using System.Linq;
using Zenranix.DatabaseConnector.Extension.CustomActivity.DTO;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.DatabaseConnector.Extension.CustomActivity
{
    public class MxExpressionEditorUtils
    {
        public static IQueryParameterMapping GetQueryParameterMappingFromActivity(string aName, IExecuteDatabaseQueryAction aExecuteDatabaseQueryActivity)
        {
            foreach (IQueryParameterMapping queryParameterMapping in aExecuteDatabaseQueryActivity.GetParameterMappings())
            {
                // string.Equals is ordinal and case-sensitive, so Id and ID count as different
                // names.
                if (queryParameterMapping.ParameterName.Equals(aName))
                {
                    return queryParameterMapping;
                }
            }
            return null;
        }

        public static IQueryParameter GetQueryParameterModel(IDatabaseQuery aDatabaseQuery, string aName)
        {
            foreach (IQueryParameter queryParameter in aDatabaseQuery.GetParameters())
            {
                if (queryParameter.ParameterName.Equals(aName))
                {
                    return queryParameter;
                }
            }
            return null;
        }

        public static bool IsQueryOrDataModified(ActivtyQueryDto aExistingQueryData, IExecuteDatabaseQueryAction aExecuteDatabaseQueryActivity)
        {
            // Only non-null values take part in the comparison, and they are compared by their
            // expression text.
            var parameterValueAsStringList = aExistingQueryData.ParameterMappings
                                                    .Where(existingQueryParameter => existingQueryParameter.ParameterValue != null)
                                                    .Select(existingQueryParameter => existingQueryParameter.ParameterValue.Text).ToList();
            var parameterValueInActivityAsStringList = aExecuteDatabaseQueryActivity.GetParameterMappings()
                                                        .Where(newQueryParameter => newQueryParameter.Value != null)
                                                        .Select(newQueryParameter => newQueryParameter.Value.Text).ToList();
            // With the same query, having more non-null values now than in the snapshot counts as
            // modified; for example, snapshot texts x, y against activity texts x, y, z return
            // true.
            if (aExistingQueryData.Query.Equals(aExecuteDatabaseQueryActivity.Query)
                && (parameterValueAsStringList.Count < parameterValueInActivityAsStringList.Count))
            {
                // + Operation: When we add the query to activity, or change query in activity. Because at this moment the parameter is not initilized with empty string
                return true;
            }
            // Except is a one-way set difference that yields the snapshot texts missing from the
            // activity; for example, snapshot x, y against activity y gives x, so the method
            // returns true.
            var differencesInParameterValue = parameterValueAsStringList.Except<string>(parameterValueInActivityAsStringList).ToList();
            // A different query always reports modified, whatever the parameter values are.
            if (aExistingQueryData.Query.Equals(aExecuteDatabaseQueryActivity.Query) && (differencesInParameterValue.Count == 0))
            {
                return false;
            }
            return true;
        }
    }
}
