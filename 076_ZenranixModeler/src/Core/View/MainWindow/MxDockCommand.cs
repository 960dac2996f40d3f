/*
 * A dock command whose Execute invokes the stored action and ignores the parameter.
 */
using System;
using Eto;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    public class MxDockCommand : MxDockCommand<object>
    {
        private readonly Action action;

        public override void Execute(object parameter)
        {
            action();
        }
    }
}
