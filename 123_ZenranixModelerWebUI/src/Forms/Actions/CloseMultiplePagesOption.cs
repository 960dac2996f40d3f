/*
 * Declares a hidden command-line switch, close-multiple-pages, made available as an option
 * definition service.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    [ServiceAttribute]
    internal class CloseMultiplePagesOption : IOptionDefinition
    {
        public string Name => "close-multiple-pages";
        
        public string Description => "Enables the ability to close multiple pages at once, and close previous pages when opening a new one.";
        
        /// <summary>
        /// False makes it a bare switch: no argument is given with it.
        /// </summary>
        public bool TakesValue => false;

        public bool IsHidden => true;
    }
}
