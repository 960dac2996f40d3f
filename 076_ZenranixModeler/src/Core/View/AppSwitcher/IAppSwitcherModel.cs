using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Core.View.Urls;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.AppSwitcher
{
    /// <summary>
    /// Model used to render the 'Zenranix App menu' component.
    /// </summary>
    public interface IAppSwitcherModel
    {
        /// <summary>
        /// Gets the group names.
        /// </summary>
        IEnumerable<LocalizableString> GroupNames { get; }

        /// <summary>
        /// Retrieves the items corresponding to the corresponding group name. Will return an empty enumerable if the
        /// group name is undefined in the model.
        /// </summary>
        /// <param name="groupName">The group name to lookup.</param>
        IEnumerable<(UrlDetails Url, Image Image)> GetGroupItems(LocalizableString groupName);
    }
}
