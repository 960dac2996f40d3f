using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Api.Branches
{
    /// <summary>
    /// Name, FriendlyName and CanonicalName are different forms of the branch reference.
    /// </summary>
    public interface IGitBranch
    {
        string Name { get; }

        string FriendlyName { get; }

        string CanonicalName { get; }

        string Caption { get; }

        string ShortCaption { get; }

        bool IsMainBranch { get; }

        /// <summary>
        /// Settable and optional, so the last change time can be filled in after creation.
        /// </summary>
        Option<DateTime> LastChanged { get; set; }
    }
}
