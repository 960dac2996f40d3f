using System;
using System.Windows.Input;
using Eto.Drawing;
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    /// <summary>
    /// Change-notifying model for a dock button: icon, tooltip, command and visibility, each raised
    /// through SetField.
    /// </summary>
    public class MxDockButtonViewModel : ViewModel
    {
        public Image Icon
        {
            get { return this.icon; }
            set { this.SetField(ref this.icon, value); }
        }

        public string ToolTip
        {
            get { return this.toolTip; }
            set { this.SetField(ref this.toolTip, value); }
        }

        public ICommand Command
        {
            get { return this.command; }
            set { this.SetField(ref this.command, value); }
        }

        public bool IsVisible
        {
            get { return this.isVisible; }
            set { this.SetField(ref this.isVisible, value); }
        }

        private Image icon;
        private string toolTip;
        private ICommand command;
        private bool isVisible;
    }

    public class MxDeployButtonViewModel : MxDockButtonViewModel
    {
        /// <summary>
        /// An optional predicate. When it is null, CanExecute reports true.
        /// </summary>
        protected Func<bool> CanExecuteFunc { get; set; }

        /// <summary>
        /// Returns the predicate's result, or true when no predicate is set.
        /// </summary>
        public bool CanExecute()
        {
            return CanExecuteFunc?.Invoke() ?? true;
        }

        public MxDeployButtonViewModel(Func<bool> canExecute = null)
        {
            CanExecuteFunc = canExecute;
        }
    }

    public class MxDockStartDeployButtonViewModel : MxDeployButtonViewModel
    {
        /// <summary>
        /// Passes no predicate to the base, so CanExecute returns true unless a subclass assigns
        /// CanExecuteFunc.
        /// </summary>
        public MxDockStartDeployButtonViewModel(Action editDocument, Action runLocally)
            : base()
        {
            EditDocument = editDocument;
            RunLocally = runLocally;
        }

        public Action EditDocument { get; }
        public Action RunLocally { get; }
    }

    public class MxDockStopDeployButtonViewModel : MxDeployButtonViewModel
    {
        /// <summary>
        /// Like the start button, it passes no predicate, so CanExecute returns true unless
        /// CanExecuteFunc is assigned later.
        /// </summary>
        public MxDockStopDeployButtonViewModel(Action stop)
            : base()
        {
            Stop = stop;
        }

        public Action Stop { get; }
    }

    public class MxDockPublishButtonViewModel : MxDeployButtonViewModel
    {
        /// <summary>
        /// The only shown dock button model that forwards a caller-supplied predicate to the base.
        /// </summary>
        public MxDockPublishButtonViewModel(Action publish, Func<bool> canExecute = null)
            : base(canExecute)
        {
            Publish = publish;
        }

        public Action Publish { get; }
    }
}
