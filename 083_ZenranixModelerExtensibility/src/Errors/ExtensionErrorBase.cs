/*
 * Base for extension errors that holds a user-facing message, a details text, an exception and
 * whether the error is always shown. When no exception is passed, the constructor wraps the
 * details in an ExtensionException, so Exception is never null.
 */
namespace Zenranix.Modeler.Extensibility.Errors
{
    public abstract class ExtensionErrorBase : IExtensionError
    {
        private readonly string message;
        private readonly string details;
        private readonly bool alwaysShowToUser;

        protected ExtensionErrorBase(string message, string details, System.Exception exception, bool alwaysShowToUser)
        {
            this.message = message;
            this.details = details;
            this.alwaysShowToUser = alwaysShowToUser;
            Exception = exception ?? new ExtensionException(this.details);
        }

        public string Message => message;
        public string Details => details;
        public System.Exception Exception { get; }
        public bool AlwaysShowToUser => alwaysShowToUser;
    }
}
