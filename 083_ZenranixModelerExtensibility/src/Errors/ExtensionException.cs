/*
 * Exception whose message is just the given details string.
 */
namespace Zenranix.Modeler.Extensibility.Errors
{
    public class ExtensionException : System.Exception
    {
        public ExtensionException(string details) : base(details)
        {
        }
    }
}
