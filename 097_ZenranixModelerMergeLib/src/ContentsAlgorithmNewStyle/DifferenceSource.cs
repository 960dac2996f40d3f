/*
 * Marks which side a difference came from; Head is labelled "Theirs" for display.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public enum DifferenceSource
    {
        [Description("Theirs")]
        Head,

        [Description("Mine")]
        Mine
    }
}
