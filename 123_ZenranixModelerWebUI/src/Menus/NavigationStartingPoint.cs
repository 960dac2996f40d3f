/*
 * Pairs a navigation first step with the secured document it belongs to. Both values are set only
 * by the constructor and cannot change afterwards.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Menus
{
    using Zenranix.Modeler.Security;
    using Zenranix.Modeler.Utility;

    public class NavigationStartingPoint
    {
        public NavigationStartingPoint(string firstStep, [NotNull] ISecuredDocument document)
        {
            this.FirstStep = firstStep;
            this.Document = document;
        }

        public string FirstStep { get; private set; }
        public ISecuredDocument Document { get; private set; }
    }
}
