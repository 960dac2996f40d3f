/*
 * Shows a WPF window as a modal dialog owned by a Windows Forms control.
 */
using System;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility
{
    public static class WpfUtil
    {
        public static void ShowDialog(Control ownerControl, System.Windows.Window window)
        {
            // Invoke runs the body synchronously on the WPF application's dispatcher thread, so
            // this returns only after the dialog closes; Application.Current must exist or this
            // line throws.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(()=>
            {
                var h = new System.Windows.Interop.WindowInteropHelper(window);
                // The owner is set before ShowDialog so the WPF window is tied to the WinForms
                // window handle while it is open.
                h.Owner = ownerControl.Handle;
                window.ShowDialog();
            }));
        }
    }
}
