/*
 * Exposes a read-only fallback outcome for implementations of completion criteria.
 */
namespace Zenranix.Modeler.Workflows.Model
{
    public interface ICompletionCriteriaWithFallback
    {
        UserTaskOutcome FallbackOutcome { get; }
    }
}
