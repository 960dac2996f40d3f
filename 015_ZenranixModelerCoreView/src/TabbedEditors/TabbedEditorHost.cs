/*
 * Eto control that hosts an ITabbedEditor through a platform handler. The editor travels to the
 * handler in a callback object; the constructor stores it there before calling Handler.Init, so
 * Init can read it, and RebuildContents is passed straight to the handler.
 */
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.TabbedEditors
{
    [Eto.Handler(typeof(ITabbedEditorHostHandler))]
    public class TabbedEditorHost : Control
    {
        public TabbedEditorHost(ITabbedEditor legacyEditor)
        {
            callback.LegacyEditor = legacyEditor;
            Handler.Init();
        }

        public void RebuildContents()
        {
            Handler.RebuildContents();
        }

        private ITabbedEditorHostHandler Handler
        {
            get { return (ITabbedEditorHostHandler)base.Handler; }
        }

        protected override object GetCallback()
        {
            return callback;
        }

        public interface ITabbedEditorHostCallback : ICallback
        {
            ITabbedEditor LegacyEditor { get; }
        }

        public interface ITabbedEditorHostHandler : IHandler
        {
            void Init();
            void RebuildContents();
        }

        private class TabbedEditorHostCallback : Callback, ITabbedEditorHostCallback
        {
            public ITabbedEditor LegacyEditor { get; set; }
        }

        /// <summary>
        /// Field initializers run before any constructor body, the base one included, so the
        /// callback exists whenever GetCallback is called.
        /// </summary>
        private readonly TabbedEditorHostCallback callback = new TabbedEditorHostCallback();
    }
}
