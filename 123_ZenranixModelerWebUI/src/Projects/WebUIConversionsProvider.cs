using System.Collections.Generic;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Projects
{
    /// <summary>
    /// The web UI's one-time conversions: an app made before its web UI settings part (such as the blank
    /// app package of New App) gets the part when it is opened or created.
    /// </summary>
    [Service]
    internal class WebUIConversionsProvider : IOneTimeConversionProvider
    {
        public IEnumerable<IOneTimeConversion> Conversions => new OneTimeConversionBase[] { new AddWebUIProjectSettingsPart() };

        public int Weight => 1;
    }
}
