/*
 * Wraps a platform text editor as an Eto control. The Handler attribute ties it to
 * ITextEditorControlHandler, and each property and SetLanguage call is forwarded to that handler.
 * Text changes raised by the handler are re-raised as TextChangedEvent.
 */
using System;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.UIFramework.TextEditor
{
    [Handler(typeof(ITextEditorControlHandler))]
    public class TextEditorControl : Eto.Forms.Control
    {
        public event Action<string> TextChangedEvent;

        public TextEditorControl()
        {
            // Subscribed once, in the constructor. The null-conditional call drops changes raised
            // while no listener is attached.
            Handler.TextChangedEvent += s => TextChangedEvent?.Invoke(s);
        }

        /// <summary>
        /// Hides the base Handler to give typed access; the cast throws if the registered handler
        /// does not implement the interface.
        /// </summary>
        private new ITextEditorControlHandler Handler => (ITextEditorControlHandler)base.Handler;

        public bool ShowErrors
        {
            get => Handler.ShowErrors;
            set => Handler.ShowErrors = value;
        }

        public string Text
        {
            get => Handler.Text;
            set => Handler.Text = value;
        }

        public bool ReadOnly
        {
            get => Handler.ReadOnly;
            set => Handler.ReadOnly = value;
        }

        public void SetLanguage(ITextEditorLanguage textEditorLanguage)
        {
            Handler.SetLanguage(textEditorLanguage);
        }

        /// <summary>
        /// Contract that a platform handler must implement for this control to be created.
        /// </summary>
        public interface ITextEditorControlHandler : IHandler
        {
            event Action<string> TextChangedEvent;

            bool ShowErrors { get; set; }
            string Text { get; set; }
            bool ReadOnly { get; set; }
            void SetLanguage(ITextEditorLanguage textEditorLanguage);
        }
    }
}
