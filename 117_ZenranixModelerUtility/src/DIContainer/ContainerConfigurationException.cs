/*
 * Defines an internal exception whose message is built by passing a format template and its
 * arguments to string.Format.
 */
namespace Zenranix.Modeler.Utility.DIContainer
{
    using System;
    using Zenranix.Common;

    internal class ContainerConfigurationException : Exception
    {
        [StringFormatMethod("message")]
        public ContainerConfigurationException(string message, params object[] args)
            : base(string.Format(message, args))
        {
        }
    }
}
