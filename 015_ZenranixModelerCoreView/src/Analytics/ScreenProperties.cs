/*
 * Holds the mutable pixel size and scaling factor of one screen.
 */
namespace Zenranix.Modeler.Core.View.Analytics
{
    public class ScreenProperties
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public float ScalingFactor { get; set; }
    }
}
