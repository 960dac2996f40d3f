#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// The severity of a problem.
    /// </summary>
    public enum ProblemSeverity
    {
        /// <summary>
        /// Warning is 0, Error 1 and Deprecation 2, so the numeric order is not an order of
        /// seriousness.
        /// </summary>
        Warning,
        Error,
        Deprecation
    }
}
