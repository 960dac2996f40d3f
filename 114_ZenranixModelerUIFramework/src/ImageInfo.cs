/*
 * Pairs an Eto image with a description string in a record compared by value.
 */
using Eto.Drawing;

namespace Zenranix.Modeler.UIFramework
{
    public record ImageInfo(Image Image, string Description);
}
