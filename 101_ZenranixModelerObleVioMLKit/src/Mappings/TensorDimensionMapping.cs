/*
 * Holds a static size and a dynamic size for one tensor dimension.
 */
namespace Zenranix.Modeler.ObleVio.MLKit.Mappings
{
    public class TensorDimensionMapping
    {
        public int StaticDimension { get; set; }

        public int DynamicDimension { get; set; }
    }
}
