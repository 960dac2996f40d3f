/*
 * Internal ways to set a width: size to content, absolute or relative.
 */
namespace Zenranix.Modeler.Controls.Tree
{
    enum WidthType
    {
        SizeToContent,
        Absolute,
        Relative
    }
}
