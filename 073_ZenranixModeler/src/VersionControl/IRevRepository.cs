using System.Net.Security;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// RootUrl is a string that WorkingCopy appends a branch's RelativeUrl to directly.
    /// </summary>
    public interface IRevRepository
    {
        /// <summary>
        /// Gets the location of the project
        /// </summary>
        string RootUrl { get; }

        /// <summary>
        /// Gets the repository name
        /// </summary>
        string ProjectName { get; }
    }
}
