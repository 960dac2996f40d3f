using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Analytics event sent when a dialog opens, carrying the dialog name and how long it took to
    /// open.
    /// </summary>
    public class ShowDialogAnalyticsEvent
            : IAnalyticsEvent
    {
        /// <inheritdoc />
        public string EventType => "SHOW_DIALOG";

        #region Constructor Methods
        /// <summary>
        /// Constructor for the ShowDialogAnalyticsEvent
        /// </summary>
        /// <param name="name">The name of the dialog.</param>
        /// <param name="durationInMilliseconds">
        /// The duration it took for the dialog to open in milliseconds.
        /// </param>
        public ShowDialogAnalyticsEvent(string name, long durationInMilliseconds)
        {
            this.name = name;
            this.durationInMilliseconds = durationInMilliseconds;
        }
        #endregion

        #region Methods
        /// <inheritdoc/>
        public Dictionary<string, string> ToDictionary()
        {
            // Duration is written as a plain integer string, so 250 milliseconds becomes "250".
            return new Dictionary<string, string>
                   {
                           {
                                   "name", name
                           },
                           {
                                   "duration", $"{durationInMilliseconds}"
                           }
                   };
        }

        #endregion

        #region Fields
        private readonly string name;
        private readonly long durationInMilliseconds;
        #endregion
    }
}
