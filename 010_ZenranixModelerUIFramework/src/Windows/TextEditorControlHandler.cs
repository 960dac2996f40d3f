/*
 * Embeds a Windows Forms text editor in WPF through a WindowsFormsHost, so the Eto text editor
 * control can be backed by it on Windows. The constructor creates the editor, relays its
 * text-change notifications to this handler's own event, and gives it a callback that simulates
 * pressing Return on the WPF host. The ShowErrors, Text and ReadOnly properties and SetLanguage
 * pass straight through to the embedded editor and hold no state of their own.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Eto.Forms;
using Eto.Wpf.Forms;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.UIFramework.TextEditor;
using MuEditor = Zenranix.Modeler.Utility.TextEditor.TextEditorControl;
using Control = Eto.Forms.Control;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using Keyboard = System.Windows.Input.Keyboard;
using WF = System.Windows.Forms;

namespace Zenranix.Modeler.UIFramework.Windows
{
    [PlatformHandler(typeof (TextEditorControl.ITextEditorControlHandler))]
    public class TextEditorControlHandler : WpfFrameworkElement<WF.Integration.WindowsFormsHost, TextEditorControl, Control.ICallback>, TextEditorControl.ITextEditorControlHandler
    {
        public event System.Action<string> TextChangedEvent;

        private readonly MuEditor textEditorControl;

        public TextEditorControlHandler ()
        {
            this.textEditorControl = new MuEditor ();
            // Relays every editor text change to this handler's subscribers; with no subscribers
            // the null-conditional call does nothing.
            this.textEditorControl.TextChangedEvent += s => TextChangedEvent?.Invoke(s);

            // set initial value
            this.textEditorControl.ShowErrors = ShowErrors;

            // The editor calls this delegate when it wants the form's default button triggered, so
            // WPF key handling reacts as if Return were pressed.
            this.textEditorControl.InvokeDefaultFormButton = this.InvokeDefaultFormButton;
            Control = new WF.Integration.WindowsFormsHost
            {
                Child = this.textEditorControl,
                Background = new SolidColorBrush( Colors.Transparent )
            };
        }

        /// <summary>
        /// Builds a synthetic Return key event and raises it as PreviewKeyDown on the WPF
        /// container. It returns false without raising anything when the container is not yet
        /// attached to a presentation source, for example before it is shown, and returns true once
        /// the event is raised.
        /// </summary>
        bool InvokeDefaultFormButton ()
        {
            var element = this.ContainerControl;

            var source = PresentationSource.FromVisual( element );
            if (source == null)
                return false;

            // The timestamp of 0 is passed because no real input event lies behind this key press.
            var args = new KeyEventArgs (Keyboard.PrimaryDevice, source, 0, Key.Return)
            {
                RoutedEvent = Keyboard.PreviewKeyDownEvent
            };

            element.RaiseEvent (args);
            return true;
        }

        /// <summary>
        /// The value is only stored here and never reaches the host, whose background stays the
        /// transparent brush set in the constructor.
        /// </summary>
        public override Eto.Drawing.Color BackgroundColor { get; set; }

        public bool ShowErrors {
            get { return this.textEditorControl.ShowErrors; }
            set { textEditorControl.ShowErrors = value; }
        }

        public string Text {
            get { return this.textEditorControl.Text; }
            set { this.textEditorControl.Text = value; }
        }

        public bool ReadOnly
        {
            get { return this.textEditorControl.ReadOnly; }
            set { this.textEditorControl.ReadOnly = value; }
        }

        public void SetLanguage( Zenranix.Modeler.Utility.TextEditor.ITextEditorLanguage textEditorLanguage ) {
            this.textEditorControl.SetLanguage(textEditorLanguage);
        }
    }
}
