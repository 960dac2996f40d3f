/*
 * Wraps a fixed action as an ICommand and ignores the command parameter. An optional predicate
 * decides whether the command is enabled, and change notices go through CommandManager's shared
 * requery event.
 */
using System;
using System.Windows.Input;
using Zenranix.Common;


namespace Zenranix.Modeler.Core.View.MainWindow
{
    public class MxDockCommand : ICommand
    {
        private readonly Action action;
        private readonly Func<bool> canExecute;

        public MxDockCommand([NotNull] Action action, Func<bool> canExecute = null)
        {
            this.action = action;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate, the command is always enabled.
            return this.canExecute?.Invoke() ?? true;
        }

        public void Execute(object parameter)
        {
            this.action.Invoke();
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        /// <summary>
        /// Asks CommandManager to requery every command, not only this one.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
