/*
 * Exception signalling failed compilation of Java actions, passing a fixed message and the given
 * details to its base.
 */
namespace Zenranix.Modeler.Deployment
{
    public class CompileJavaException : DeploymentException
    {
        public CompileJavaException(string details) : base("An error occurred while compiling Java actions", details)
        {
        }
    }
}
