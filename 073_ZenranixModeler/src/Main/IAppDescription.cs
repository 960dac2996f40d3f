using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
    /// <summary>
    /// All members are read-write. Implementations decide how IsSprintrProject relates to
    /// SprintrProjectId and the other flags.
    /// </summary>
    public interface IAppDescription
    {
        string Name { get; set; }

        /// <summary>
        /// Indicates wether the app description references a disk project.
        /// </summary>
        bool IsDiskProject { get; set; }
        bool IsVersioned { get; set; }
        bool NeedsUpgrade { get; set; }

        string ProjectFilePath { get; set; }

        /// <summary>
        /// Gets or sets the name of the branch that the disk project should use
        /// </summary>
        string BranchName { get; set; }

        /// <summary>
        /// Gets or sets the id of the sprintr project.
        /// </summary>
        string SprintrProjectId { get; set; }

        string LocationName { get; set; }
        string ShortCaption { get; set; }
        string Caption { get; set; }

        bool IsSprintrProject();
    }
}
