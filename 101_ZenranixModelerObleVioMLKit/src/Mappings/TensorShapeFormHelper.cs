/*
 * Helpers for tensor shape forms that use -1 as the marker for an unknown or invalid dimension.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.ObleVio.MLKit.Mappings {
    public static class TensorShapeFormHelper {
        public static int ParseDimension(string value) {
            // Non-numbers, zero and negative values all become -1. For example, "0" and "abc" both
            // give -1, and "4" gives 4.
            if(!int.TryParse(value, out int dimension) || dimension <= 0)
            {
                return -1;
            }
            return dimension;
        }

        public static bool IsStaticDimensionsValid(IEnumerable<TensorDimensionMapping> shape)
        {
            return !shape.Any(p => p.StaticDimension <= -1);
        }

        public static bool HasDynamicShapes(TensorMappingElement element) {
            return element.TensorShape.Any(p => p.Dimension == -1);
        }

        public static string ConvertDimensionToString(int shape) {
            // The -1 marker is displayed as a question mark; every other value is shown as its
            // number.
            return shape == -1 ? "?" : shape.ToString();
        }
    }
}
