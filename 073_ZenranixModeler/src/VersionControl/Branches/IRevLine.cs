using System;
using System.Drawing;

namespace Zenranix.Modeler.VersionControl.Branches
{
    /// <summary>
    /// A reference to a branch of a repository.
    /// </summary>
    public interface IRevLine
    {
        /// <summary>
        /// A caption suitable for user display
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// The path to the selected branch, relative to the repository root
        /// </summary>
        string RelativeUrl { get; }

        /// <summary>
        /// Gets the branch name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the full name of the branch, including any possible parent folders
        /// </summary>
        string FullName { get; }

        /// <summary>
        /// Gets the shortened caption of the branch
        /// </summary>
        string ShortCaption { get; }

        /// <summary>
        /// Gets the date of the last sync'ed change made on this line
        /// </summary>
        DateTime LastChanged { get; set; }

        /// <summary>
        /// In RevLine, branch and trunk lines get their own icons and all others the generic object
        /// icon. Neither the icon nor LastChanged affects equality.
        /// </summary>
        Image GetIcon();
    }
}
