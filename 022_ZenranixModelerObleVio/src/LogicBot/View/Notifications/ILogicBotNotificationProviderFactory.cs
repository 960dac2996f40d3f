/*
 * Creates a new ILogicBotNotificationProvider on each call.
 */
namespace Zenranix.Modeler.ObleVio.LogicBot.View.Notifications
{
    public interface ILogicBotNotificationProviderFactory
    {
        ILogicBotNotificationProvider CreateLogicBotNotificationProvider();
    }
}
