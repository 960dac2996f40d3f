/*
 * Adapts a problem model for the list. CanSuppress is captured once in the constructor, while
 * every other value is read from the model each time it is accessed. The display index is
 * one-based, and the remaining methods forward directly to the model.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class ProblemViewModel
    {
        private readonly IProblemModel model;
        /// <summary>
        /// Copied at construction, so later changes on the model are not seen here.
        /// </summary>
        public bool CanSuppress { get; }

        public ProblemViewModel(IProblemModel model)
        {
            this.model = model;
            CanSuppress = model.CanSuppress;
        }

        public IEnumerable<DocumentLocation> FilteredLocations => model.FilteredDocumentLocations;
        public string ElementText => model.ElementText;
        public string DocumentText => model.DocumentText;
        public string ModuleText => model.ModuleText;
        public ProblemSeverity Severity => model.OriginalProblem.Severity;
        public string ErrorCode => model.OriginalProblem.ErrorCode;
        public string Message => model.OriginalProblem.Message;
        public Image SeverityIcon => model.Icon;
        /// <summary>
        /// Converts the zero-based Index into a one-based row number, so Index 0 is shown as 1.
        /// </summary>
        public int UIIndex => model.Index + 1;

        public void Navigate()
        {
            model.Navigate();
        }

        public Action OpenDocUrl()
        {
            return model.OpenDocUrl();
        }

        public IEnumerable<MenuItemModel> GetContextMenuItems()
        {
            return model.GetContextMenuItems();
        }

        public IEnumerable<TaskCategory> GetAssociatedTaskCategories()
        {
            return model.GetAssociatedTaskCategories();
        }
    }
}
