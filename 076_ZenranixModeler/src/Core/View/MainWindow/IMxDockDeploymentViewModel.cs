using System.ComponentModel;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    /// <summary>
    /// Drives the run, stop and publish controls on the top bar.
    /// </summary>
    public interface IMxDockDeploymentViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Ideally we would use IAsyncCommand here, but the ToggleViewAppMenuCommand currently requires a text box.
        /// Using the one IAsyncCommand implements, would instead cause the menu to always open upwards, even when the
        /// cursor is close to the top of the modeler window.
        /// Since we currently do not have an AsyncCommand type, that requires a TextBox instead of a Label, we will
        /// keep it synchronous for now.
        /// Methods in the view model are responsible for invoking its async operations.
        /// </summary>
        ICommand StartCommand { get; }
        ICommand StopCommand { get; }
        ICommand PublishCommand { get; }

        string StartButtonToolTip { get; set; }
        /// <summary>
        /// IsStarting and IsStarted are bound by name from the view, so they must stay public
        /// properties.
        /// </summary>
        [UsedImplicitly] bool IsStarting { get; }
        [UsedImplicitly] bool IsStarted { get; }
        [UsedImplicitly] bool IsPublishing { get; set; }

        Image PublishButtonImage { get; }
        Image StartButtonImage { get; }

        #region dynamic menu items

        /// <summary>
        /// The text changes at runtime, so bindings must watch property change notifications for
        /// it.
        /// </summary>
        string PublishButtonText { get; }

        #endregion

        /// <summary>
        /// Puts the buttons back into their idle state, for example after a failed start or
        /// publish.
        /// </summary>
        void ResetUI();
    }
}
