/*
 * Pairs the primary screen's properties with those of any further screens; the session-start event
 * creator reads this when building its screen entries.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Analytics
{
    public class ScreenInfo
    {
        public ScreenProperties PrimaryScreen { get; }
        public IEnumerable<ScreenProperties> AuxiliaryScreens { get; }

        public ScreenInfo(ScreenProperties primaryScreen, IEnumerable<ScreenProperties> auxiliaryScreens)
        {
            PrimaryScreen = primaryScreen;
            AuxiliaryScreens = auxiliaryScreens;
        }
    }
}
