/*
 * Returns the identified form elements under a root widget. The predicate decides whether a given
 * element's nested elements are included.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Exporter.WidgetIterator
{
    interface IIdentifiedElementsIterator
    {
        IEnumerable<IdentifiedFormElement> SelectElements(IDocumentObject rootWidget,
            System.Func<IFormsElement, bool> includeNestedElementsPredictate);
    }
}
