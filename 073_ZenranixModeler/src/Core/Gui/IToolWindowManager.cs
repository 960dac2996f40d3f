using System;
using Zenranix.Modeler.RALMETIXGui;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.RuntimeConnector;

namespace Zenranix.Modeler.Core.Gui
{
	/// <summary>
	/// Provide methods to open and update ToolWindows in a Modeler application
	/// </summary>
	public interface IToolWindowManager
	{
		/// <summary>
		/// Retrieves the view model of a specific tool window to manipulate from outside of the tool window, for example to call methods on
		/// or add event handlers to
		/// </summary>
		/// <typeparam name="TToolWindowContentViewModel">The tool window content view model type</typeparam>
		TToolWindowContentViewModel GetToolWindowViewModel<TToolWindowContentViewModel>();

		/// <summary>
		/// Activates a specific tool window to the correct position, width, height, etc.
		/// </summary>
		/// <param name="id">The ID of the tool window. Use constants from <see cref="ToolWindowID"/> instead of literal strings</param>
		void ActivateToolWindow(string id);

		/// <summary>
		/// Invisibly 'hide' all tool windows; the exact behavior of how this hiding is done (saving state, closing windows in a sequence,
		/// toggling a window in the user interface, etc) depends on the modeler implementing this tool window manager.
		/// </summary>
		void HideAllToolWindows();

		/// <summary>
		/// Show the Console dock
		/// </summary>
		void ActivateConsoleDock();

		/// <summary>
		/// Widen the Console dock window and set the controls
		/// </summary>
		/// <param name="runtimeControlContext">The context object</param>
		/// <param name="localRunnerRuntimeController">The local runtime controller</param>
		void InitConsoleDock(IRuntimeControlContext runtimeControlContext, IRuntimeController localRunnerRuntimeController);

		/// <summary>
		/// Show the Properties dock
		/// </summary>
		void ActivatePropertiesDock();

		/// <summary>
		/// Send a keyboard key to the properties control (so you can select an item there)
		/// </summary>
		/// <param name="keyChar">The key to send</param>
		void SendKeyToPropertiesControl(char keyChar);

		/// <summary>
		/// Refreshes the properties control
		/// </summary>
		void RefreshPropertiesControl();

		/// <summary>
		/// Show the AttributeDebugger dock
		/// </summary>
		void ActivateDebuggerDock();

		/// <summary>
		/// Returns the ActivityShape associated with the breakpoint, or <c>null</c> if
		/// the breakpoint is not in an activity shape.
		/// </summary>
		IMicroflowObject GetMicroflowObjectFromBreakpointID(Guid containerID);

		/// <summary>
		///     Activates (makes the tab active) of the Properties tool window
		/// </summary>
		void SelectPropertiesDock();
	}
}
