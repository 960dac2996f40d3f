/*
 * Clears SourceVariable on widget values whose source variable is vestigial. These are the values
 * that use no page variable, or that require a path but have no SelectedPath.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Conversions
{
    class VestigialSourceVariableRemovalConversion : OneTimeConversionBase
    {
        public override string Name =>
            "VestigialSourceVariableRemovalConversion";

        public override void Convert(IProject project)
        {
            // Cast is lazy, so if a WidgetValue does not implement ISourceVariableContainer, an
            // InvalidCastException is thrown during enumeration.
            var widgetValues = project.GetAllStorageObjects<WidgetValue>().Cast<ISourceVariableContainer>();
            var vestigialWidgetValues = widgetValues.Where(wv => !wv.ContainsPageVariable || (wv.RequiresPath && wv.SelectedPath == null));
            EnumerableUtil.ForEach(vestigialWidgetValues, wv => wv.SourceVariable = null);
        }
    }
}
