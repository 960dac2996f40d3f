/*
 * Contract with one call that saves a given text to disk.
 */
namespace Zenranix.Modeler.Core.View.Environments
{
    public interface ISupportInformationWriter
    {
        void SaveToDisk(string text);
    }
}
