using System;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View
{
    /// <summary>
    /// Option&lt;Action&gt; lets callers pass no follow-up action; the remarks say when the service
    /// runs it itself.
    /// </summary>
    public interface IFileDropService
    {
        /// <summary>
        /// Enables file drop on the passed control
        /// </summary>
        /// <remarks>
        /// If drag and drop is already set up on the control on a platform level, the action supplied in
        /// <paramref name="afterDropAction" /> will not be executed by the <see cref="IFileDropService" /> itself
        /// and you should specify in the lambda whether it should be executed or not.
        /// See the options in <seealso cref="DropEventArgs.FileDropIsHandled" />.
        /// </remarks>
        void SetDragDrop(Control control, Option<Action> afterDropAction);
    }
}
