/*
 * Holds per-project state that the modeler settings keep under each project's file path: the
 * active configuration, the current language, the open-document session, breakpoints and plugin
 * key-value pairs. The constructor starts those strings empty and those collections new, so
 * readers need no null checks for them.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows.Debugger;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Main
{
    class ModelerProjectSettings
    {
        public ModelerProjectSettings()
        {
            ActiveConfigurationID = "";
            CurrentLanguageCode = "";
            SessionActiveDocumentID = "";
            SessionDocumentIDs = new List<string>();
            Breakpoints = new List<Breakpoint>();
            PluginSettings = new Dictionary<string, string>();
        }

        public string ActiveConfigurationID { get; set; }

        public string CurrentLanguageCode { get; set; }

        public string SessionActiveDocumentID { get; set; }

        public List<string> SessionDocumentIDs {get; set;}

        [JsonProperty] internal List<Breakpoint> Breakpoints { get; private set; }

        public Dictionary<string, string> PluginSettings { get; private set; }

        public string WebModelerMergeBranchName { get; set; }
    }
}
