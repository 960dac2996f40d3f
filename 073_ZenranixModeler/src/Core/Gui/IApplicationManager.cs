/*
 * Declares the main-window contract: title, status text, busy flag, maximized state, window
 * position and size, and lifecycle events. The Raise methods let callers fire Started,
 * MainMenuActivated and Closed, which the interface also exposes as events. Close,
 * OnMainWindowClosing and FlashMainWindow act on the window itself, and TitleChanged reports the
 * new title as a string.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ExceptionHandling;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.RALMETIXGui;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.Core.Gui
{
    public interface IApplicationManager
    {
        event Action<string> TitleChanged;
        event Action StatusChanged;
        event Action RequestFlashWindow;

        event Action Started;
        event Action Activated;
        event Action RequestClose;
        event Action Closed;
        event Action MainMenuActivated;

        string Title { get; }
        bool IsMaximized { get; set; }
        string StatusText { get; set; }
        bool IsBusy { get; set; }

        /// <summary>
        /// Left, Top, Width and Height are doubles and can be set as well as read.
        /// </summary>
        double Left { get; set; }
        double Top { get; set; }
        double Width { get; set; }
        double Height { get; set; }

        void SaveWindowCoordinates();
        void Close();
        bool OnMainWindowClosing();
        void FlashMainWindow();
        void RaiseStarted();
        void RaiseMainMenuActivated();
        /// <summary>
        /// Notifies the workers that the application was closed (raises Closed).
        /// </summary>
        void RaiseClosed();
    }
}
