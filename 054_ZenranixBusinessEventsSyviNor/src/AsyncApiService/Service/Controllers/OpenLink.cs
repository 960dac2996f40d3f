/*
 * A WPF command that opens its stored link through the operating system shell.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service.Controllers
{
    internal class OpenLink : ICommand
    {
        private string link;

        public OpenLink(string link)
        {
            this.link = link;
        }

        /// <summary>
        /// The command can always run, so change notifications are never raised and any handlers
        /// added are discarded.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // ReSharper disable once ValueParameterNotUsed
            add { }
            // ReSharper disable once ValueParameterNotUsed
            remove { }
        }

        public bool CanExecute(object? parameter)
        {
            return true;
        }

        public void Execute(object? parameter)
        {
            // UseShellExecute lets the shell choose the default handler for the link, for example
            // a browser for a web address.
            Process.Start(new ProcessStartInfo(link) { UseShellExecute = true });
        }
    }
}
