/*
 * Inverts a status: On becomes Off, and every other status becomes On.
 */
namespace Zenranix.Modeler.ObleVio.LogicBot.AssistSwitch
{
    public static class SwitchStatusExtension
    {
        public static SwitchStatus Invert(this SwitchStatus status) => status == SwitchStatus.On ? SwitchStatus.Off : SwitchStatus.On;
    }
}
