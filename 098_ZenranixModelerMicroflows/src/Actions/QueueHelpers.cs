/*
 * Checks used when a microflow call is queued to run in the background.
 * UnsupportedMicroflowParameterType returns no label for an accepted parameter type and a readable
 * label otherwise. CheckRetry adds an error for each retry setting that is out of range.
 */
using System;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Queues;

namespace Zenranix.Modeler.Microflows.Actions;

public class QueueHelpers
{
    public static Option<string> UnsupportedMicroflowParameterType(DataType type, IHasContext context)
    {
        // Booleans, numerics, strings, integers and enumerations are always accepted.
        if (type.IsBoolean || type.IsNumeric || type.Kind == DataTypeKind.String || type.Kind == DataTypeKind.Integer || type.IsEnumeration)
        {
            return Option.None;
        }

        // Lists are tested before objects, so any list is rejected no matter what it holds.
        if (type.IsList)
        {
            return Option.Some("List of objects");
        }
        if (type.IsObject)
        {
            var entity = type.EntityId.Resolve(context);
            // An entity that does not resolve yields no label, so nothing is reported here.
            // Persistable entities are accepted.
            if (entity == null || entity.Persistable)
            {
                return Option.None;
            }
            // Remote is tested first, so a remote entity is labelled "Remote entity" even if it is
            // also non-persistent.
            return Option.Some(entity.IsRemote ? "Remote entity" : "Non-persistent entity");
        }

        // Any other kind falls back to the type's ToString as its label.
        return Option.Some(type.ToString());
    }

    public static void CheckRetry(IDocumentObject document, IProblems problems, QueueRetry retry)
    {
        // Retry kinds other than these two cases add no errors.
        switch (retry)
        {
            case QueueFixedRetry fixedRetry:
                {
                    if (fixedRetry.Retries < 1)
                        problems.AddError(ProblemDescriptions.CE7044__RETRIES_AT_LEAST_1).At(document);
                    // Zero is allowed here. Only a negative interval fails.
                    if (fixedRetry.Interval < 0)
                        problems.AddError(ProblemDescriptions.CE7045__INTERVAL_AT_LEAST_0).At(document);
                    break;
                }
            case QueueExponentialRetry exponentialRetry:
                {
                    if (exponentialRetry.Retries < 1)
                        problems.AddError(ProblemDescriptions.CE7044__RETRIES_AT_LEAST_1).At(document);
                    // Both exponential intervals must be at least 1, so an initial interval of 0
                    // adds CE7046.
                    if (exponentialRetry.InitialInterval < 1)
                        problems.AddError(ProblemDescriptions.CE7046__INITIAL_INTERVAL_AT_LEAST_1).At(document);
                    if (exponentialRetry.MaximumInterval < 1)
                        problems.AddError(ProblemDescriptions.CE7047__MAXIMUM_INTERVAL_AT_LEAST_1).At(document);
                    break;
                }
        }
    }
}
