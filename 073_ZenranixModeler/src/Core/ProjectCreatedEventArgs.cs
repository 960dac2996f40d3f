/*
 * Immutable event data for a created project, holding the project and an optional SprintrProjectID
 * string.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core {
    public class ProjectCreatedEventArgs : EventArgs {
        public ProjectCreatedEventArgs(IProject project, Option<string> sprintrProjectID) {
            Project = project;
            SprintrProjectID = sprintrProjectID;
        }

        public IProject Project { get; }
        public Option<string> SprintrProjectID { get; }
    }
}
