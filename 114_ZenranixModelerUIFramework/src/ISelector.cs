using Eto.Forms;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Used with `NavigableComboBox`. Generally it's preferred to use the <see cref="ISelectorSpec"/> approach when displaying
    /// a selector window to find an object. It's preferred because it's easier to reuse (the UI framework emits platform
    /// specific controls).
    /// </summary>
    internal interface ISelector
    {
        /// <summary>
        /// Button that opens the selector to pick an object.
        /// </summary>
        Button SelectButton { get; }
    }
}
