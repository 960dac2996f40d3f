/*
 * Wraps a typed delegate as a command for both Eto and WPF-style bindings, casting the parameter
 * to TObj and sending enablement changes through a GUI thread executor.
 */
namespace Zenranix.Modeler.Core.View.MainWindow;

using System;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Utility.Gui;
using WinFormsInput = System.Windows.Input;

public class MxDockCommand<TObj>(
    [NotNull] Action<TObj> action,
    Func<bool> canExecute,
    IGuiThreadExecutor guiThreadExecutor
) : Eto.Forms.Command, ICommand, WinFormsInput.ICommand
{
    private readonly Action<TObj> action = action;
    private readonly Func<bool> canExecute = canExecute;
    private readonly IGuiThreadExecutor guiThreadExecutor = guiThreadExecutor;

    /// <summary>
    /// With no predicate the command counts as enabled; the parameter is ignored.
    /// </summary>
    public bool CanExecute(object parameter) => canExecute?.Invoke() ?? true;

    public virtual void Execute(object parameter) => action((TObj)parameter);

    public new event EventHandler CanExecuteChanged;

    /// <summary>
    /// Handlers are invoked through the executor, so they run on the GUI thread.
    /// </summary>
    public void RaiseCanExecuteChanged() =>
        guiThreadExecutor.ExecuteAsync(
            () => CanExecuteChanged?.Invoke(this, EventArgs.Empty)
        );
}
