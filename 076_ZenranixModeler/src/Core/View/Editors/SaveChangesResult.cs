/*
 * Internal enum of three choices: Save, Discard or Cancel.
 */
namespace Zenranix.Modeler.Core.View.Editors
{
    internal enum SaveChangesResult
    {
        Save,
        Discard,
        Cancel
    }
}
