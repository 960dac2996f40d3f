/*
 * Moves view-model work onto the Eto UI thread, either waiting for it to finish or queuing it and
 * returning at once.
 */
using System;

namespace Zenranix.Modeler.Controls.ViewModels
{
    internal class ViewModelDispatcher : IDispatcher
    {
        public void Invoke(Action action)
        {
            Eto.Forms.Application.Instance.Invoke(action);
        }

        public void AsyncInvoke(Action action)
        {
            Eto.Forms.Application.Instance.AsyncInvoke(action);
        }
    }
}
