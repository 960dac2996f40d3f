/*
 * Removes duplicate design property values from every appearance, keeping the first value for each
 * key in its existing order and removing the rest.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Conversions
{
    public class DeduplicateDesignPropertyValueConversion : OneTimeConversionBase
    {
        public override string Name { get { return "DeduplicateDesignPropertyValueConversion"; } }
        public override void Convert(IProject project)
        {
            foreach (Appearance appearance in project.GetAllStorageObjects<Appearance>())
            {
                // ToList gathers the duplicates before any removal, so DesignProperties is not
                // modified while it is being grouped; for keys A, B, A, A the two later A values
                // are removed, leaving A, B.
                foreach (DesignPropertyValue value in appearance.DesignProperties.GroupBy(p => p.Key).SelectMany(g => g.Skip(1)).ToList())
                {
                    appearance.RemoveDesignProperty(value);
                }
            }
        }
    }
}
