/*
 * Eto control that hosts an ITabbedEditor or an ITabbedEditorControl through a platform handler.
 * Each constructor stores its argument on the callback before calling Handler.Init, so the handler
 * can read it through ITabbedEditorHostCallback. The property that was not set stays null.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.Editors
{
    [Eto.Handler(typeof(ITabbedEditorHostHandler))]
    public class TabbedEditorHost : Control
    {
        private ITabbedEditorHostHandler Handler => (ITabbedEditorHostHandler)base.Handler;

        public TabbedEditorHost(ITabbedEditor legacyEditor)
        {
            // This must come before Init because the handler reads the editor from the callback.
            callback.LegacyEditor = legacyEditor;
            Handler.Init();
        }

        public TabbedEditorHost(ITabbedEditorControl legacyControl)
        {
            callback.LegacyControl = legacyControl;
            Handler.Init();
        }

        public interface ITabbedEditorHostHandler : IHandler
        {
            void Init();
        }

        public interface ITabbedEditorHostCallback : ICallback
        {
            ITabbedEditor LegacyEditor { get; }
            ITabbedEditorControl LegacyControl { get; }
        }

        private class TabbedEditorHostCallback : Callback, ITabbedEditorHostCallback
        {
            public ITabbedEditor LegacyEditor { get; set; }
            public ITabbedEditorControl LegacyControl { get; set; }
        }

        /// <summary>
        /// Field initializers run before the base constructor, so the callback already exists
        /// whenever GetCallback is called.
        /// </summary>
        readonly TabbedEditorHostCallback callback = new TabbedEditorHostCallback();
        protected override object GetCallback() => callback;
    }
}
