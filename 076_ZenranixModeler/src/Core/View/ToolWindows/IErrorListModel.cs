/*
 * Filters problems for the error list, raises events when the problems or the active document
 * change, opens suppression editing, and builds context menus for a problem.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Types.Widgets;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    /// <summary>
    /// A model for the error list that loads problems.
    /// </summary>
    internal interface IErrorListModel
    {
        event Action ProblemsChanged;

        event Action ActiveDocumentChanged;

        /// <summary>
        /// The three severity flags and limitToCurrentTab are independent booleans passed on each
        /// call.
        /// </summary>
        ErrorFilterInfo FilterProblems(IProblems activeProblems, bool showErrors, bool showWarnings, bool showDeprecations, bool limitToCurrentTab);
        void EditSuppressions();
        IReadOnlyCollection<MenuItemModel> BuildContextMenuForProblem(ProblemViewModel current);
    }
}
