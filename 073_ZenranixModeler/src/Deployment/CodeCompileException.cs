/*
 * Exception for a failed compile, naming the language in its message and keeping the compiler
 * details.
 */
namespace Zenranix.Modeler.Deployment
{
    public class CodeCompileException : DeploymentException
    {
        public CodeCompileException(string language, string details) : base($"An error occurred while compiling {language}", details)
        {
        }
    }
}
