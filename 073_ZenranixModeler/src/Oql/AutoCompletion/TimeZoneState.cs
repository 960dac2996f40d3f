/*
 * A completion state with no data beyond the query context, identified by its type alone.
 */
namespace Zenranix.Modeler.Oql.AutoCompletion;

public class TimeZoneState(OqlQueryContext context) : AutoCompletionState(context);
