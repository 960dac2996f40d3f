/*
 * Mutable size and scaling of one screen, filled by object initializers.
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
