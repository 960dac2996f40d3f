using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Find;

namespace Zenranix.Modeler.Core.View.Find;

/// <summary>
/// Provides access to settings for the "Go To" feature and keeps track of the current search state (for the primary
/// search)
/// </summary>
public interface IGoToDialogStateManager
{
    GoToDialogFilterPreferences FilterPreferences { get; }
    /// <summary>
    /// Nullable: null means no search text has been cached.
    /// </summary>
    string? CachedSearchText { get; set; }
}
