/*
 * Supplies consumed app service icons, taken from the service's Msd, to the icon system with a
 * weight of 1.
 */
using System.Drawing;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class ConsumedAppServiceImageProvider : ObjectIconProvider<ConsumedAppService>
    {
        public override int Weight
        {
            get { return 1; }
        }

        public override Eto.Drawing.Image GetIcon(ConsumedAppService consumedAppService)
        {
            return consumedAppService.EtoImage;
        }

        public override System.Drawing.Image GetLegacyIcon(ConsumedAppService consumedAppService)
        {
            return consumedAppService.Image;
        }
    }
}
