/*
 * Immutable pair of a view helper and the QualifiedLength it is given, both set once in the
 * constructor and exposed read-only.
 */
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers
{
    internal class ViewHelperAndWeight
    {
        private readonly QualifiedLength length;
        private readonly IViewHelper viewHelper;

        public ViewHelperAndWeight(QualifiedLength length, IViewHelper viewHelper) {
            this.length = length;
            this.viewHelper = viewHelper;
        }

        public QualifiedLength Length => length;

        public IViewHelper ViewHelper => viewHelper;
    }
}
