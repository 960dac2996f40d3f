/*
 * Defines a command-line option that turns on Logic Bot notifications, exposing its fixed name,
 * description and flags through the IOptionDefinition properties.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Common.ObleVioLogicBot
{
    [Service]
    public class LogicBotNotificationsOption : IOptionDefinition
    {
        public string Name {
            get { return "enable-logic-bot-notifications"; }
        }
        public string Description
        {
            get
            {
                return "Enable Logic Bot notifications";
            }
        }
        public bool TakesValue
        {
            get
            {
                // False, so the option is a bare switch with no value after it.
                return false;
            }
        }
        public bool IsHidden
        {
            get
            {
                return true;
            }
        }
    }
}
