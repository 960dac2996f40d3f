using System;

namespace Zenranix.Modeler.Extensibility.Errors;

public interface IExtensionError
{
    string Message { get; }

    /// <summary>
    /// A longer description for the error. This can often be a stack trace, for fatal errors.
    /// </summary>
    string Details { get; }

    /// <summary>
    /// Only errors raised from a caught exception carry one; others leave it unset.
    /// </summary>
    Exception Exception { get; }

    /// <summary>
    /// Some errors are deemed important enough to always show to the user.
    /// </summary>
    bool AlwaysShowToUser { get; }
}
