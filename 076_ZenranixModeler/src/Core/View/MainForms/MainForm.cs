/*
 * Abstract base for top-level application forms. It declares window behaviour flags and gives
 * no-op closing hooks. Subclasses call it to center themselves on the display that the main window
 * manager reports for startup.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Windows;
using Zenranix.Modeler.Core.Gui;

namespace Zenranix.Modeler.Core.View.MainForms
{
    public abstract class MainForm : Form, IMainForm, IWindowProperties
    {
        public abstract bool QuitAfterClose { get; }
        public abstract bool CanBeOwner { get; }
        public virtual bool SendAnalyticsEventOnOpen => false;

        /// <summary>
        /// Rectangle.FromCenter places the content size around the working-area center. For
        /// example, a center of (960,520) and a client size of 400x300 give a location of
        /// (760,370).
        /// </summary>
        protected void CenterOnMainWindowDisplay(Container formContent, IMainWindowManager mainWindowManager)
        {
            var mainWindowScreen = mainWindowManager.GetStartupDisplay();
            // Note: Do NOT use Owner.Bounds.Center here, it's incorrect on Mac OS X
            var locationRectangle = Rectangle.FromCenter((Point)mainWindowScreen.WorkingArea.Center, formContent.ClientSize);
            Location = locationRectangle.Location;
        }

        public virtual bool OnFormClosing()
        {
            return true;
        }

        public virtual void OnFormClosed()
        {
        }
    }
}
