/*
 * Validation helpers for microflows executed through a queue. One helper labels parameter types
 * that a background call cannot take, and MicroflowCallAction.Check uses it. The other reports
 * out-of-range retry settings against a document.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Queues;

namespace Zenranix.Modeler.Microflows.Actions {
    public class QueueHelpers {
        /// <summary>
        /// Returns None for a supported type, or Some with a label naming the unsupported kind.
        /// </summary>
        public static Option<string> UnsupportedMicroflowParameterType(DataType type, IHasContext context) {
            if (type.IsBoolean || type.IsNumeric || type.Kind == DataTypeKind.String || type.Kind == DataTypeKind.DateTime || type.IsEnumeration) {
                return Option.None;
            } else if (type.IsList) {
                return Option.Some("List of objects");
            } else if (type.IsObject) {
                var entity = type.EntityId.Resolve<IEntity>(context);
                // Persistence is checked first, so a persistable entity passes even if it is also
                // remote.
                if (entity.Persistable) {
                    return Option.None;
                }
                if (entity.IsRemote) {
                    return Option.Some("Remote entity");
                }
                return Option.Some("Non-persistent entity");
            } else {
                // Any other kind is labelled with the type's own ToString text.
                return Option.Some(type.ToString());
            }
        }

        /// <summary>
        /// Adds errors for out-of-range retry settings; retry kinds other than fixed and exponential
        /// pass without checks. A fixed interval of zero is allowed, exponential intervals must be at least 1.
        /// </summary>
        public static void CheckRetry(IDocumentObject document, IProblems problems, QueueRetry retry) {
            // Each condition adds its own error, so one retry can produce several. For example, an
            // exponential retry with Retries 0 and InitialInterval 0 gets both CE7044 and CE7046.
            // A null retry matches no case and adds nothing.
            switch (retry) {
                case QueueFixedRetry fixedRetry:
                    if (fixedRetry.Retries < 1)
                        problems.AddError(ProblemDescriptions.CE7044__RETRIES_AT_LEAST_1).At(document);
                    if (fixedRetry.Interval < 0)
                        problems.AddError(ProblemDescriptions.CE7045__INTERVAL_AT_LEAST_0).At(document);
                    break;
                case QueueExponentialRetry exponentialRetry:
                    if (exponentialRetry.Retries < 1)
                        problems.AddError(ProblemDescriptions.CE7044__RETRIES_AT_LEAST_1).At(document);
                    if (exponentialRetry.InitialInterval < 1)
                        problems.AddError(ProblemDescriptions.CE7046__INITIAL_INTERVAL_AT_LEAST_1).At(document);
                    if (exponentialRetry.MaximumInterval < 1)
                        problems.AddError(ProblemDescriptions.CE7047__MAXIMUM_INTERVAL_AT_LEAST_1).At(document);
                    break;
            }
        }
    }
}
