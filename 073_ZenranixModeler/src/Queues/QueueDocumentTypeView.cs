using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Queues
{
    /// <summary>
    /// The presentation of task queues in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class QueueDocumentTypeView : NamedDocumentTypeView<Queue>
    {
        public override Eto.Drawing.Image EtoIcon => EtoIcons.TaskQueue;

        public override System.Drawing.Image Icon => Icons.TaskQueue;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;
    }
}
