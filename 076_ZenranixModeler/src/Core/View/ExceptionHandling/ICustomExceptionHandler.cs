using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ExceptionHandling
{
    /// <summary>
    /// Implement this interface for a customized crash handler, typically used in auto build testing.
    /// </summary>
    [RegisterAll]
    public interface ICustomExceptionHandler
    {
        /// <summary>
        /// All implementations are registered; each reports by bool whether it dealt with the
        /// exception.
        /// </summary>
        bool HandleException(Exception exception);
    }
}
