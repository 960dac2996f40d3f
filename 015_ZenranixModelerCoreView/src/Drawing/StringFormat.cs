/*
 * Small set of text layout options passed to IGraphicsHandler: line alignment, trimming and format
 * flags. Only the enum members declared here exist, and StringFormatFlags values can be combined
 * bitwise.
 */
using System;

namespace Zenranix.Modeler.Core.View.Drawing
{
    public class StringFormat
    {
        public StringAlignment LineAlignment { get; set; }
        public StringTrimming Trimming { get; set; }
        public StringFormatFlags FormatFlags { get; set; }
    }

    [Flags]
    public enum StringFormatFlags
    {
        NoWrap = 0x00001000,
    }

    public enum StringAlignment
    {
        Near = 0,
        Center = 1,
    }

    public enum StringTrimming
    {
        None = 0,
        EllipsisCharacter = 3,
    }
}
