/*
 * Exposes a single read-only RefreshInClient flag.
 */
namespace Zenranix.Modeler.Microflows.Actions;

public interface IRefreshInClient {
    bool RefreshInClient { get; }
}
