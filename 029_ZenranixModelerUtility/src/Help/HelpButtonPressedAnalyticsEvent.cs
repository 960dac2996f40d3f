/*
 * Analytics event recorded when a form's help button is pressed, carrying the form title and the
 * help page name.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Utility.Help
{
    internal class HelpButtonPressedAnalyticsEvent : IAnalyticsEvent
    {
        private readonly string formTitle;
        private readonly string helpPageName;

        public HelpButtonPressedAnalyticsEvent(string formTitle, string helpPageName)
        {
            this.formTitle = formTitle;
            this.helpPageName = helpPageName;
        }

        /// <summary>
        /// Event types are SNAKE_UPPER_CASE.
        /// </summary>
        public string EventType => "FORM_HELP_BUTTON";

        /// <summary>
        /// Builds a fresh dictionary on each call, with the form title under "source" and the page
        /// name under "context"; null values are stored as given.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                { "source", formTitle },
                { "context", helpPageName}
            };
        }
    }
}
