/*
 * Outcome of a project load: success, cancellation or error.
 */
namespace Zenranix.Modeler.Operations
{
    using System.Windows.Forms;

    using Zenranix.Modeler.Core;

    public enum LoadResultStatus
    {
        Success,
        Cancelled,
        Error
    }
}
