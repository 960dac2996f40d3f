using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.StartingPoints;

/// <summary>
/// Contributes entries to the list of starting points shown when creating a new app.
/// </summary>
public abstract class NewAppStartingPointExtension : UIExtensionBase
{
    /// <summary>
    /// Gets the list of new app starting points that contribute to the overall list of starting point views the user can choose from.
    /// </summary>
    /// <returns>The list of starting points that can initiate the creation of an app.</returns>
    public abstract IEnumerable<NewAppStartingPointViewModel> GetNewAppStartingPoints();
}
