/*
 * Wraps one reported problem for display in the error list. Its locations are reduced to those not
 * suppressed, and suppression is applied only to warnings that can be suppressed. The element,
 * document and module texts are taken from the first remaining location, and the icon comes from
 * the severity. It also builds the context menu for the problem: go-to items, details and
 * documentation. Task categories are the problem's own tasks followed by those that the injected
 * providers register for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Suppressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    public class ProblemModel : IProblemModel
    {
        private static readonly Image errorIcon = EtoIcons.Error;
        private static readonly Image warningIcon = EtoIcons.Warning;
        private static readonly Image deprecationIcon = EtoIcons.Deprecation;

        private readonly IProblems allProblems;
        private readonly IHelpPageOpener helpPageOpener;
        private readonly IDialogs dialogs;
        private readonly IList<ILocation> filteredLocations;
        private readonly IEnumerable<IProblemTaskProvider> taskProviders;
        public IProblemInfo OriginalProblem { get; }
        /// <summary>
        /// Only the DocumentLocation entries among the unsuppressed locations.
        /// </summary>
        public IEnumerable<DocumentLocation> FilteredDocumentLocations => filteredLocations.OfType<DocumentLocation>();
        public Image Icon => GetSeverityIcon(OriginalProblem.Severity);
        public int Index { get; }
        /// <summary>
        /// These texts come from the first unsuppressed location, or are "-" when none remain.
        /// </summary>
        public string ElementText => GetLocationText(loc => loc.GetElementText());
        public string DocumentText => GetLocationText(loc => loc.GetDocumentText());
        public string ModuleText => GetLocationText(loc => loc.GetModuleText());

        public ProblemModel(IProblemInfo problemInfo, IProblems allProblems, IHelpPageOpener helpPageOpener, IDialogs dialogs, ISuppressionChecker suppressionChecker, IEnumerable<IProblemTaskProvider> taskProviders)
        {
            this.allProblems = allProblems;
            this.helpPageOpener = helpPageOpener;
            this.dialogs = dialogs;
            this.taskProviders = taskProviders;
            OriginalProblem = problemInfo;
            // CanSuppress reads OriginalProblem, so OriginalProblem must be assigned before this
            // line. When the problem cannot be suppressed, all of its locations are kept. For
            // example, a warning with an error code and 3 locations, 1 of them suppressed, keeps
            // 2.
            filteredLocations = problemInfo.Locations
                .Where(location => !CanSuppress ||
                    !suppressionChecker.IsSuppressedForLocation(problemInfo, location))
                .ToList();
            // The position is taken in the full problem list, not the filtered one, so a problem
            // keeps the same number whatever filters are applied.
            Index = allProblems.GetAllProblems().IndexOf(OriginalProblem);
        }

        /// <summary>
        /// All three conditions are required: the problem must be a warning, have at least one
        /// location and have an error code.
        /// </summary>
        public bool CanSuppress =>
            OriginalProblem.Severity == ProblemSeverity.Warning &&
            OriginalProblem.Locations.Count > 0 &&
            OriginalProblem.HasErrorCode;

        public void Navigate()
        {
            // Goes to the first unsuppressed location, and does nothing when all locations are
            // suppressed.
            filteredLocations.FirstOrDefault()?.GoTo();
        }

        public Action OpenDocUrl()
        {
            // Returns null when there is no documentation URL, and GetContextMenuItems uses that
            // null to disable its menu item.
            return string.IsNullOrEmpty(OriginalProblem.DocsUrl) ? null : new Action(() => helpPageOpener.OpenHelpPage(OriginalProblem.DocsUrl));
        }

        /// <summary>
        /// The problem's own tasks, then those each task provider registers for it (quick fixes
        /// for known error codes).
        /// </summary>
        public IEnumerable<TaskCategory> GetAssociatedTaskCategories()
        {
            // A new registry is created on each call, so provider tasks are registered again every
            // time this runs.
            var providedTasks = new TaskRegistry();
            foreach (var taskProvider in taskProviders)
                taskProvider.RegisterTasks(providedTasks, OriginalProblem);
            return OriginalProblem.GetAssociatedTaskCategories().Concat(providedTasks.OrderedCategories).ToList();
        }


        public IEnumerable<MenuItemModel> GetContextMenuItems()
        {
            var result = new List<MenuItemModel>();
            // Adds one Go to item for each unsuppressed location, labelled with the location's
            // string form.
            IEnumerable<ActionMenuItemModel> locationActions = filteredLocations.Select(location => new ActionMenuItemModel($"Go to {location}", location.GoTo));
            result.AddRange(locationActions);
            if (!string.IsNullOrEmpty(OriginalProblem.DetailsText))
            {
                // The separator is added only when there are location items above it.
                if (result.Count > 0)
                {
                    result.Add(new SeparatorMenuItemModel(""));
                }
                result.Add(new ActionMenuItemModel("Show details…", () => dialogs.Info(OriginalProblem.DetailsText)));
            }
            // The label combines the severity caption, with its first letter lower-cased, and the
            // error code. This item is always added last, and it is disabled when there is no
            // documentation URL.
            var learnMoreAction = new ActionMenuItemModel("View documentation about " + StringUtil.LowerCaseFirst(EnumUtil.GetCaption(OriginalProblem.Severity)) + " " + OriginalProblem.ErrorCode,
                OpenDocUrl(), enabled: OpenDocUrl() != null);
            result.Add(learnMoreAction);
            return result;
        }

        private string GetLocationText(Func<ILocation, string> textSelector)
        {
            return !filteredLocations.Any() ? "-" : textSelector(filteredLocations.First());
        }

        private static Image GetSeverityIcon(ProblemSeverity severity)
        {
            switch (severity)
            {
                case ProblemSeverity.Error:
                    return errorIcon;
                case ProblemSeverity.Warning:
                    return warningIcon;
                case ProblemSeverity.Deprecation:
                    return deprecationIcon;
            }
            // Any severity outside Error, Warning and Deprecation throws here.
            throw new ArgumentOutOfRangeException(nameof(severity));
        }
    }
}
