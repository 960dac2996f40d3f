using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Used with <see cref="Zenranix.Modeler.Controls.Controls.NavigableComboBox"/> (when attaching an <see cref="ISelector"/>
    /// this is called. The following Eto controls should support this interface for full focus handling support:
    /// - Panels
    /// - Containers
    /// - TabControls (in progress)
    /// - Grids (in progress)
    /// - Dropdowns (in progress)
    /// </summary>
    internal interface IFocusableControl
    {
        /// <summary>
        /// True when this control or one of its children holds focus.
        /// </summary>
        bool Focused { get; }

        /// <summary>
        /// The actual Eto Control that has focus.
        /// </summary>
        [CanBeNull]
        Control FocusControl { get; }
    }
}
