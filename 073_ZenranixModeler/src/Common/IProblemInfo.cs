using Zenranix.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Presentation of a problem as it will be presented to the user.
    /// </summary>
    public interface IProblemInfo
    {
        /// <summary>
        /// Returns null if the problem is not associated with specific named object.
        /// </summary>
        [CanBeNull]
        string? Name { get; }

        ProblemSeverity Severity { get; }

        /// <summary>
        /// Should be grammatically correct English sentence.
        /// Should not end with a period.
        /// </summary>
        LocalizableString Message { get; }

        LocalizableString DetailsText { get; }

        /// <summary>
        /// Locations in the .docs model.
        /// </summary>
        ReadOnlyList<ILocation> Locations { get; }

        string ErrorCode { get; }

        /// <summary>
        /// Check this before using ErrorCode, because not every problem has one.
        /// </summary>
        bool HasErrorCode { get; }

        string? DocsUrl { get; }

        /// <summary>
        /// StudioMessage and StudioDocsUrl hold the values given to IProblem.StudioInformation.
        /// They are null when none were given.
        /// </summary>
        string? StudioMessage { get; }

        string? StudioDocsUrl { get; }

        /// <summary>
        /// Registers the tasks attached with IProblem.AddTasks.
        /// </summary>
        void RegisterTasks(ITaskRegistry registry, IUpdaterFactory updaterFactory);

        IEnumerable<TaskCategory> GetAssociatedTaskCategories(IUpdaterFactory updaterFactory, IEnumerable<IProblemTaskProvider> taskProviders);
    }
}
