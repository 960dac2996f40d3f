using Zenranix.Common;
using Zenranix.Modeler.Extensibility.Loading;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Extensibility.Errors;

/// <summary>
/// Carries no members beyond those of ExtensionErrorBase.
/// </summary>
internal class ExtensionAggregateLoadError : ExtensionErrorBase  {
}
