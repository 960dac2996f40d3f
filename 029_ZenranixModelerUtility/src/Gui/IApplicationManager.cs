using System;

namespace Zenranix.Modeler.Utility.Gui
{
    /// <summary>
    /// Start and close notices go through the Raise methods, so subscribers only hear of them when
    /// those methods are called.
    /// </summary>
    public interface IApplicationManager
    {
        /// <summary>
        /// Event that must be triggered when an application is started
        /// </summary>
        event Action Started;

        /// <summary>
        /// Event that must be triggered when the application closes
        /// </summary>
        event Action Closed;

        /// <summary>
        /// Method that is used to notify workers that the application was started
        /// </summary>
        void RaiseStarted();

        /// <summary>
        /// Method that is used to notify workers that the application was closed
        /// </summary>
        void RaiseClosed();

        /// <summary>
        /// Method that is used to show different applications
        /// </summary>
        void Show();

        /// <summary>
        /// Method that is used to close a specified application
        /// </summary>
        void Close();
    }
}
