/*
 * Immutable column width built through factory methods, pairing a number with a width kind: an
 * absolute size, a relative ratio, or size-to-content.
 */
namespace Zenranix.Modeler.Controls.Tree;

public class TreeColumnWidth
{
    public uint Value { get; }
    internal WidthType WidthType { get; }

    private TreeColumnWidth(uint value, WidthType widthType)
    {
        Value = value;
        WidthType = widthType;
    }

    public static TreeColumnWidth SizeToContent()
    {
        return new TreeColumnWidth(1, WidthType.SizeToContent);
    }

    public static TreeColumnWidth Absolute(uint size)
    {
        return new TreeColumnWidth(size, WidthType.Absolute);
    }

    public static TreeColumnWidth Relative(uint ratio)
    {
        return new TreeColumnWidth(ratio, WidthType.Relative);
    }

    public static TreeColumnWidth Stretch()
    {
        // Stretch is the same as Relative(1).
        return new TreeColumnWidth(1, WidthType.Relative);
    }
}
