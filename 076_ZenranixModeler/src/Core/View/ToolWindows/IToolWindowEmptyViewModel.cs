using Zenranix.Common;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    /// <summary>
    /// EmptyText is shown while IsEmpty is true.
    /// </summary>
    internal interface IToolWindowEmptyViewModel
    {
        bool IsEmpty { get; }

        /// <summary>
        ///     gets the empty Text message to be displayed if the Panel is empty.
        /// </summary>
        /// <value>A localizable string.</value>
        LocalizableString EmptyText { get; }
    }
}
