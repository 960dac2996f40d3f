/*
 * Holds shared images read from the assembly resources. Each field is static readonly, so it is
 * assigned once when the class is first initialized and every caller reads the same Image
 * reference. Disposing or changing one of these images therefore affects every other place that
 * shows it, so code that alters an image needs its own copy.
 */
using System.Drawing;

namespace Zenranix.Modeler.Utility
{
    public static class UtilityIcons
    {
        public static readonly Image New = Zenranix.Modeler.Utility.Properties.Resources.New;
        public static readonly Image Delete = Zenranix.Modeler.Utility.Properties.Resources.Delete;
        public static readonly Image Add = Zenranix.Modeler.Utility.Properties.Resources.Add;
        public static readonly Image Remove = Zenranix.Modeler.Utility.Properties.Resources.Remove;
        public static readonly Image Edit = Zenranix.Modeler.Utility.Properties.Resources.Edit;
        public static readonly Image MoveUp = Zenranix.Modeler.Utility.Properties.Resources.MoveUp;
        public static readonly Image MoveDown = Zenranix.Modeler.Utility.Properties.Resources.MoveDown;
        public static readonly Image Warning = Zenranix.Modeler.Utility.Properties.Resources.Warning;
        public static readonly Image Error = Zenranix.Modeler.Utility.Properties.Resources.Error;
    }
}
