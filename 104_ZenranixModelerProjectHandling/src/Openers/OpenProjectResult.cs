/*
 * Pairs the status of an attempt to open a project with the project it yields.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
    public class OpenProjectResult
    {
        public OpenProjectStatus Status { get; }
        public IProject Project { get; }

        public OpenProjectResult(OpenProjectStatus status, IProject project)
        {
            this.Status = status;
            // Neither argument is checked, so Project is whatever the caller passed, whatever the
            // status.
            this.Project = project;
        }
    }
}
