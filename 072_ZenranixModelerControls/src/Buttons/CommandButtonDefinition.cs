/*
 * Pairs a text label with an ICommand and exposes running that command as a parameterless Action.
 */
namespace Zenranix.Modeler.Controls.Buttons
{
    using System;
    using System.Windows.Input;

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
            // Evaluated once with a null parameter, so Enabled never follows later changes; a null
            // command throws here.
            Enabled = Command.CanExecute(null);
        }
    }
}
