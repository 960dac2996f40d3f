/*
 * Column whose text wrapping can be switched on or off.
 */
namespace Zenranix.Modeler.Controls.Tree
{
    public interface ITextColumn
    {
        bool Wrap { get; set; }
    }
}
