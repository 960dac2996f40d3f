/*
 * Declares control of the docked panels: the console, properties and debugger docks, tool window
 * content, tabbed editors, layout reset, distraction-free mode and session storage. It also
 * reports debugger connection changes and changes of the active control.
 */
using System;
using System.ComponentModel.Composition;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.RALMETIXGui;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.RuntimeConnector;

namespace Zenranix.Modeler.Core.Gui
{
    public interface IDockControlManager
    {
        bool DistractionFreeMode { get; set; }
        event Action DebuggerConnectionChanged;
        bool ResetLayout();
        void ActivateConsoleDock();
        void InitConsoleDock(IRuntimeControlContext runtimeControlContext, IRuntimeController localRunnerRuntimeController);
        void StoreSession();
        /// <summary>
        /// RestoreSession takes the project to restore for, while StoreSession takes no argument.
        /// </summary>
        void RestoreSession(IProject project);
        void SendKeyToPropertiesControl(char keyChar);
        void RefreshPropertiesControl();
        /// <summary>
        /// Tool window content is looked up by its view model type.
        /// </summary>
        TContentViewModel GetToolWindowContent<TContentViewModel>();
        void AddTabbedEditor(IDocument document);
        void ActivatePropertiesDock();
        void RegisterActiveControlChangedHandler(Action<ISelectedObjectProvider> activeControlChangedHandler);
        void ActivateDebuggerDock();
    }
}
