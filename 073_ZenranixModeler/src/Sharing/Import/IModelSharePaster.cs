/*
 * Contract for detecting a model share URL on the clipboard and pasting it into a project folder.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Sharing.Import
{
    public interface IModelSharePaster
    {
        bool ClipboardContainsModelShare();
        bool CanPaste([CanBeNull] IModule target);
        void Paste([NotNull] IProject project, [CanBeNull] IFolder folder);
    }
}
