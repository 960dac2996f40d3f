/*
 * Error for failed extension initialization, using the exception's full ToString text as details
 * and not marked always-shown.
 */
namespace Zenranix.Modeler.Extensibility.Errors
{
    public class ExtensionInitializationError : ExtensionErrorBase
    {
        public ExtensionInitializationError(System.Exception exception) :
            base("Failed to initialize extensions.",
                exception.ToString(),
                exception,
                false)
        {
        }
    }
}
