namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public interface IAssistSuppressor
    {

        /// <summary>
        /// Suppresses MicroflowAssist updates. Restore LogicBot updated by calling RestoreLogicBotUpdate.
        /// </summary>
        void SuppressLogicBotUpdate();

        /// <summary>
        /// Restores LogicBot updates, after a call to SuppressLogicBotUpdate()
        /// </summary>
        void RestoreLogicBotUpdate();
    }
}
