/*
 * Holds the message of the first failing delta in a batch, or null.
 */
namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
    internal class BatchResult
    {
        public string FirstError { get; set; }
    }
}
