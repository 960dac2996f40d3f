/*
 * Supplies default settings and empty hooks for a modal properties editor, so subclasses override
 * only what differs: an empty title, editable, 640 wide, a commit that is always allowed, and
 * show, close and focus hooks that do nothing.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View
{
    public abstract class DefaultModalPropertiesSpec : DefaultControlSpec, IModalPropertiesSpec
    {
        public virtual LocalizableString Title => LocalizableString.Empty;

        public virtual bool Editable => true;

        public virtual int Width => 640;

        public virtual int MaxFormHeight => 0;

        public virtual bool BeforeCommit()
        {
            return true;
        }

        public virtual void OnShown()
        {
        }

        public virtual void OnClosed()
        {
        }

        public virtual void FocusElement(FocusInfo focusInfo)
        {
        }
    }
}
