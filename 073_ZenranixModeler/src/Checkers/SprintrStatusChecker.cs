/*
 * Answers two yes/no questions about a project by combining the collaboration provider's verdict
 * with the project's own IsBiDiEnabled flag, and both treat a null project as not BiDi-enabled.
 */
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Checkers
{
    [Service]
    public class SprintrStatusChecker : ISprintrStatusChecker
    {
        private readonly ICollaborationProvider collaborationProvider;

        public SprintrStatusChecker(ICollaborationProvider collaborationProvider)
        {
            this.collaborationProvider = collaborationProvider;
        }

        public bool IsWebModelerEnabled(ISprintrProject sprintrProject, bool currentBranchSupportsCollaboration)
        {
            // When collaboration is enabled the branch flag alone decides; otherwise the result
            // falls back to IsBiDiEnabled. Example: collaboration off, BiDi on and branch flag
            // false gives true.
            return collaborationProvider.IsCollaborationEnabled(sprintrProject) ? currentBranchSupportsCollaboration : (sprintrProject != null && sprintrProject.IsBiDiEnabled());
        }

        public bool IsOnlyBiDiEnabled(ISprintrProject sprintrProject)
        {
            // True only when BiDi is on and collaboration is off; the null check runs first, so
            // the provider is never asked about a null project.
            return sprintrProject != null && sprintrProject.IsBiDiEnabled() && !collaborationProvider.IsCollaborationEnabled(sprintrProject);
        }
    }

    public interface ISprintrStatusChecker
    {
        bool IsWebModelerEnabled(ISprintrProject sprintrProject, bool currentBranchSupportsCollaboration);
        bool IsOnlyBiDiEnabled(ISprintrProject sprintrProject);
    }
}
