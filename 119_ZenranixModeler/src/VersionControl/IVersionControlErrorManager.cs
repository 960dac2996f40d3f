/*
 * Contract for showing version control errors to the user, either as an error with a separate
 * severity or as a container holding both, plus a check for a project that returns whether an
 * action is unsupported for Git.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl {
    public interface IVersionControlErrorManager {
        void HandleInteractive(VersionControlError error, ErrorSeverity severity);
        void HandleInteractive(VersionControlErrorContainer errorContainer);
        [Obsolete("All these Studio Pro actions will eventually be implemented.")]
        bool CheckAndWarnActionIsUnsupportedForGit(IProject project);
    }
}
