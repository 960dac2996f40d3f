using Zenranix.Common;

namespace Zenranix.Modeler.Common.ObleVio;

public interface IObleVioPreferencesViewFactory
{
    /// <summary>
    /// Creates a view; callers then build its tab through CollectObleVioTab.
    /// </summary>
    public IObleVioPreferencesView Create();
}
