/*
 * Pairs the primary screen with the other screens. AuxiliaryScreens is stored as given, so a lazy
 * query runs again on each enumeration.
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
