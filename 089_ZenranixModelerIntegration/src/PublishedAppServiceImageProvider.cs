/*
 * Icon provider for published app services that returns the service's own images: EtoImage from
 * GetIcon and the System.Drawing Image from GetLegacyIcon.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class PublishedAppServiceImageProvider : ObjectIconProvider<PublishedAppService>
    {
        public override int Weight => 1;

        public override Eto.Drawing.Image GetIcon(PublishedAppService publishedAppService)
        {
            return publishedAppService.EtoImage;
        }

        public override Image GetLegacyIcon(PublishedAppService publishedAppService)
        {
            return publishedAppService.Image;
        }
    }
}
