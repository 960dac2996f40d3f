using System;
namespace Zenranix.BusinessEvents.ZenranixBuildExtension
{
    /// <summary>
    /// Represents an error that occurs while using the BusinessEventsModule.
    /// </summary>
    public class BusinessEventsModuleException : Exception
    {
        /// <summary>
        /// Base type that the entity check catches to quietly skip its work.
        /// </summary>
        public BusinessEventsModuleException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Represents an exception that is thrown when parsing a JavaAction fails.
    /// </summary>
    public class BusinessEventsJavaActionException : BusinessEventsModuleException
    {
        /// <summary>
        /// Derives from BusinessEventsModuleException, so a catch for that base type also catches
        /// this one; the Java action catch has to come first.
        /// </summary>
        public BusinessEventsJavaActionException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Represents an error that occurs within the Business Events extension.
    /// </summary>
    public class BusinessEventsExtensionException : System.Exception
    {
        /// <summary>
        /// Derives straight from Exception, so handlers for the module exceptions never catch it.
        /// </summary>
        public BusinessEventsExtensionException(string message) : base(message)
        {
        }
    }
}
