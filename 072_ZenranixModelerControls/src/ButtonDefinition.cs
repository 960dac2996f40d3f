/*
 * Defines button entries as a marker base type with two kinds: a separator, and a command button
 * that wraps an ICommand with its text.
 */
using System;
using System.Windows.Input;

namespace Zenranix.Modeler.Controls
{
    public class ButtonDefinition
    {
    }

    public class CommandButtonDefinition : ButtonDefinition
    {
        public string Text { get; }
        public ICommand Command { get; }
        public Action Action { get; }
        public bool Enabled { get; }

        public CommandButtonDefinition(string text, ICommand command)
        {
            Text = text;
            Command = command;
            Action = () => Command.Execute(null);
            // Enabled is read once here and has no setter, so later changes to CanExecute are not
            // reflected.
            Enabled = Command.CanExecute(null);
        }
    }

    public class ButtonSeparator : ButtonDefinition
    {
    }
}
