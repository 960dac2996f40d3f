/*
 * Shows a dialog that collects a commit message and an optional push choice.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    internal interface ICommitForm
    {
        string Message { get; }
        Option<bool> MaybePush { get; }

        bool ShowDialog();
    }
}
