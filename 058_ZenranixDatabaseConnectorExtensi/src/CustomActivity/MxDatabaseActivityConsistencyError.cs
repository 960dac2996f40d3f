/*
 * Reports model consistency errors for a database-query action: a missing query reference,
 * parameter mappings the resolved query no longer has, query parameters left without a value, and
 * mappings whose name matches the query's parameters zero times or more than once. Only the first
 * check runs without a resolvable query. The method is an iterator, so errors are produced lazily
 * as the caller enumerates them.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenranix.StudioPro.ExtensionsAPI.ConsistencyCheck;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.DatabaseConnector.Library.Properties;

namespace Zenranix.DatabaseConnector.Extension.CustomActivity
{
    [Export(typeof(ConsistencyCheckExtension<>))]
    public class MxDatabaseActivityConsistencyError : ConsistencyCheckExtension<IExecuteDatabaseQueryAction>
    {
        public override IEnumerable<ConsistencyError> Check(IExecuteDatabaseQueryAction aExecuteDatabaseQueryAction, IModel aModel)
        {
            // A null reference is reported against the "Query" property. databaseQuery then stays
            // null, so every later check is skipped.
            if (aExecuteDatabaseQueryAction.Query == null)
            {
                yield return new ConsistencyError(
                ErrorMessages.QueryConsistencyError,
                aExecuteDatabaseQueryAction,
                null,
                "Query");
            }
            IDatabaseQuery databaseQuery = null;

            // A reference that exists but does not resolve yields no error here and also skips the
            // later checks.
            if (aExecuteDatabaseQueryAction.Query != null && aExecuteDatabaseQueryAction.Query.Resolve() != null)
            {
                databaseQuery = aExecuteDatabaseQueryAction.Query.Resolve();
            }

            if (databaseQuery != null)
            {
                List<string> ActivityParameter = MxDatabaseActivityUtils.ReadAdditionalParametersFromActivity(databaseQuery, aExecuteDatabaseQueryAction);
                foreach (var AdditionalParameter in ActivityParameter)
                {
                    yield return new ConsistencyError(
                            "The query parameter '" + AdditionalParameter + "' no longer exists.",
                            aExecuteDatabaseQueryAction);
                }
            }
            if (databaseQuery != null)
            {
                List<string> MissingActivityParameter = MxDatabaseActivityUtils.ReadMissingParameterFromActivity(databaseQuery, aExecuteDatabaseQueryAction);
                foreach (var MissingParameter in MissingActivityParameter)
                {
                    yield return new ConsistencyError(
                            ErrorMessages.MissingParameterValueConsistencyError + " '" + MissingParameter + "'",
                            aExecuteDatabaseQueryAction);
                }
            }
            if (databaseQuery != null)
            {
                var queryParameters = databaseQuery.GetParameters();
                foreach (var activityParameterMapping in aExecuteDatabaseQueryAction.GetParameterMappings())
                {
                    // The count must be exactly one. With query parameters A and A, a mapping
                    // named A gives 2 and is reported; a mapping with no match gives 0 and is
                    // reported too. If GetParameters returns null, the comparison is null != 1,
                    // which is true, so every mapping is reported.
                    if (queryParameters?.Where(p => p.ParameterName == activityParameterMapping.ParameterName).ToList().Count != 1)
                    {
                        yield return new ConsistencyError(
                            ErrorMessages.DuplicateParameterNameError + " '" + activityParameterMapping.ParameterName + "'",
                            aExecuteDatabaseQueryAction);
                    }
                }
            }
        }
    }
}
