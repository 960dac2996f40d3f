/*
 * Exception for a failed deployment phase; a phase text of "building" gives "An error occurred
 * while building.".
 */
namespace Zenranix.Modeler.Deployment
{
    public class DeploymentPhaseException : DeploymentException
    {
        public DeploymentPhaseException(string phase, string details) : base(
            $"An error occurred while {phase}.", details)
        {
        }
    }
}
