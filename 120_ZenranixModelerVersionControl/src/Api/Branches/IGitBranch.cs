using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl.Api.Branches
{
    /// <summary>
    /// Name, FriendlyName and CanonicalName are different forms of the branch reference. A Git
    /// branch is also a branch line (IRevLine), which the forms and the checkout factory hand on.
    /// </summary>
    public interface IGitBranch : IRevLine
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
