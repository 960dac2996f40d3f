using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    /// <summary>
    /// Problem related information.
    /// </summary>
    internal interface IProblemModel
    {
        /// <summary>
        /// OriginalProblem is the unfiltered problem; FilteredDocumentLocations is limited by the
        /// current filter.
        /// </summary>
        IProblemInfo OriginalProblem { get; }
        IEnumerable<DocumentLocation> FilteredDocumentLocations { get; }

        /// <summary>
        /// Gets the icon info.
        /// </summary>
        Image Icon { get; }

        /// <summary>
        /// Gets the text that has to be shown in the 'Element' column.
        /// </summary>
        string ElementText { get; }

        /// <summary>
        /// Gets the text that has to be shown in the 'Document' column.
        /// </summary>
        string DocumentText { get; }

        /// <summary>
        /// Text for the Module column.
        /// </summary>
        string ModuleText { get; }

        /// <summary>
        /// Whether suppression menu items apply to this problem.
        /// </summary>
        bool CanSuppress { get; }

        /// <summary>
        /// Position of the problem in the list.
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Handles the 'Navigate' request.
        /// </summary>
        void Navigate();

        /// <summary>
        /// Gets the navigate to help URL delegate.
        /// </summary>
        System.Action OpenDocUrl();

        /// <summary>
        /// Context menu items for this problem row.
        /// </summary>
        IEnumerable<MenuItemModel> GetContextMenuItems();

        /// <summary>
        /// Task categories whose commands apply to this problem.
        /// </summary>
        IEnumerable<TaskCategory> GetAssociatedTaskCategories();
    }
}
