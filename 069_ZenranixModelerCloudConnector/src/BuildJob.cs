/*
 * Immutable snapshot of one build job, as returned by a status query: the status and failure
 * reason are fixed in the constructor and only read through IBuildJob afterwards.
 */
namespace Zenranix.Modeler.CloudConnector
{
    public class BuildJob : IBuildJob
    {
        private readonly BuildJobStatus status;
        private readonly string reasonForFailure;

        public BuildJob(BuildJobStatus status, string reasonForFailure)
        {
            this.status = status;
            this.reasonForFailure = reasonForFailure;
        }

        public BuildJobStatus Status
        {
            get
            {
                return this.status;
            }
        }

        public string ReasonForFailure
        {
            get
            {
                return this.reasonForFailure;
            }
        }
    }
}
