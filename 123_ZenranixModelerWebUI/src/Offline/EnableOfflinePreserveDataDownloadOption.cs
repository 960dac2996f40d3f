/*
 * Declares a hidden command-line switch, enable-preserve-data-on-sync-option, made available as an
 * option definition service.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Offline
{
    [ServiceAttribute]
    public class EnableOfflinePreserveDataDownloadOption : IOptionDefinition
    {
        public string Name => "enable-preserve-data-on-sync-option";
        
        public string Description => "Enable 'Nothing (preserve data)' offline synchronization customization option";
        
        /// <summary>
        /// False makes it a bare switch: no argument is given with it.
        /// </summary>
        public bool TakesValue => false;

        public bool IsHidden => true;
    }
}
