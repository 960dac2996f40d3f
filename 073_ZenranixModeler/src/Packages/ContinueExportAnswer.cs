/*
 * Answers on whether an export should generate, continue or cancel.
 */
namespace Zenranix.Modeler.Packages
{
    using Zenranix.Common;
    using Zenranix.Modeler.AppStoreConnector;
    using Zenranix.Modeler.Core;

    public enum ContinueExportAnswer
    {
        Generate,
        Continue,
        Cancel
    }
}
