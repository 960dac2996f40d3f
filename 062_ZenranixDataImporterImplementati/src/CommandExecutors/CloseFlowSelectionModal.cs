namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    /// <summary>
    /// Closes the new-document modal, where the user picks the import flow; whatever it created
    /// so far is kept. Returns null once the modal is closed.
    /// </summary>
    internal class CloseFlowSelectionModal : CloseActivityWindow
    {
        public CloseFlowSelectionModal(string jsonString) : base(jsonString)
        {
        }
    }
}
