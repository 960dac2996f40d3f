/*
 * Marks a missing dynamic shape dimension as -1 in numeric form and as "?" in text.
 */
namespace Zenranix.Modeler.ObleVio.MLKit.Utils
{
    public static class MLKitHelper
    {
        public const int DYNAMIC_SHAPE_MISSING_VALUE = -1;
        public const string DYNAMIC_SHAPE_MISSING_VALUE_STRING = "?";
   }
}
