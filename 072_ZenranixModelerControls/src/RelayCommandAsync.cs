/*
 * Wraps an asynchronous delegate as a command that disables itself while a run is in progress.
 * Execute sets IsExecuting, awaits the delegate on the captured context and clears the flag in
 * finally, and each flag change raises CanExecuteChanged so bound controls re-query CanExecute.
 * Exceptions go to the optional handler, or are rethrown when none is given.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Zenranix.Modeler.Controls
{
    public class RelayCommandAsync : ICommand
    {
        private readonly Func<object, Task> executeCommand;
        private readonly Predicate<object> canExecute;
        private readonly Action<Exception> onException;

        public event EventHandler CanExecuteChanged;
        private bool isExecuting;
        public bool IsExecuting
        {
            get { return isExecuting; }
            private set
            {
                // Unchanged values return early, so CanExecuteChanged fires only on real
                // transitions.
                if (isExecuting == value)
                    return;
                isExecuting = value;
                UpdateCanExecute();
            }
        }
        public RelayCommandAsync(Func<object, Task> executeCommand, Predicate<object> canExecute = null, Action<Exception> onException = null)
        {
            this.executeCommand = executeCommand;
            // A null predicate leaves the command enabled whenever it is not running.
            this.canExecute = canExecute ?? (_ => true);
            this.onException = onException;
        }

        public bool CanExecute(object parameter)
        {
            return !IsExecuting && canExecute(parameter);
        }

        public async void Execute(object parameter)
        {
            try
            {
                IsExecuting = true;
                await executeCommand(parameter).ConfigureAwait(continueOnCapturedContext: true);
            }
            catch (Exception e)
            {
                if (onException == null)
                    throw;
                onException(e);
            }
            finally
            {
                IsExecuting = false;
            }
        }

        public void UpdateCanExecute()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
