/*
 * Represents a help-button press as an analytics event under a fixed type name, carrying the form
 * title and help page name given at construction.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Utility.Help
{
    internal class HelpButtonApplicationEvent : IApplicationEvent
    {
        private readonly string formTitle;
        private readonly string helpPageName;

        public HelpButtonApplicationEvent(string formTitle, string helpPageName)
        {
            this.formTitle = formTitle;
            this.helpPageName = helpPageName;
        }

        public string ApplicationEventType => "form_help_button";

        /// <summary>
        /// Builds a new dictionary on each call, with the form title under "source" and the help
        /// page name under "context"; both values are stored unchecked, so a null argument becomes
        /// a null value.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                { "source", formTitle },
                { "context", helpPageName }
            };
        }
    }
}
