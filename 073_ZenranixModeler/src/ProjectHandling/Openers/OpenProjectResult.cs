/*
 * Immutable pair of an open-project status and the project it refers to, both set once in the
 * constructor.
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
            Status = status;
            Project = project;
        }
    }
}
