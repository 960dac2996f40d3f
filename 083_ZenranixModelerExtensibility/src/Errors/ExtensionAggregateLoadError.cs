using Zenranix.Common;
using Zenranix.Modeler.Extensibility.Loading;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Extensibility.Errors;

/// <summary>
/// Carries no members beyond those of ExtensionErrorBase.
/// </summary>
internal class ExtensionAggregateLoadError : ExtensionErrorBase  {
    /// <summary>
    /// The issues' messages are taken at construction, as the caller clears its list afterwards.
    /// </summary>
    public ExtensionAggregateLoadError(ExtensionLifecycle extensionLifecycle, IEnumerable<ExtensionLoadIssue> issues)
        : base("Some extensions could not be loaded.",
            $"Extension load issues ({extensionLifecycle}):{System.Environment.NewLine}{issues.Select(issue => issue.Message).NewlineSeparated()}",
            null,
            false)
    {
    }
}
