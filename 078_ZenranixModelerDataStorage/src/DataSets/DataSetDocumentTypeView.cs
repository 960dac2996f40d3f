using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets
{
    /// <summary>
    /// The presentation of data sets in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class DataSetDocumentTypeView : NamedDocumentTypeView<DataSet>
    {
        public override Eto.Drawing.Image EtoIcon => EtoIcons.DatabaseQuery;

        public override System.Drawing.Image Icon => Icons.DatabaseQuery;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;
    }
}
