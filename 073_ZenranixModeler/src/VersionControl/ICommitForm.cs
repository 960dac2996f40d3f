using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Returned from the ICommitFormFactory
    /// </summary>
    internal interface ICommitForm
    {
        /// <summary>
        /// The message declared in the form
        /// </summary>
        string Message { get; }

        /// <summary>
        /// The value considering a push (if push should happen)
        /// </summary>
        Option<bool> MaybePush { get; }

        /// <summary>
        /// Show the dialog, return whether the dialog result is 'ok'
        /// </summary>
        bool ShowDialog();
    }
}
