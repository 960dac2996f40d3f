using System;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common.Tasks
{
    /// <summary>
    /// RegisterAction for the callers that pass an image of the System.Drawing icon set (Icons, a
    /// part's Properties.Resources, IIconManager.GetLegacyIcon): the image is converted to the Eto
    /// image the registry holds.
    /// </summary>
    public static class TaskRegistryDrawingImageExtensions
    {
        public static void RegisterAction(this ITaskRegistry registry, LocalizableString name, Action action, string categoryName = "", Result? isEnabled = null, System.Drawing.Image image = null, Keys shortcutKeys = Keys.None)
        {
            registry.RegisterAction(name, action, categoryName, isEnabled, image?.ToEtoImage(), shortcutKeys);
        }
    }
}
