/*
 * Describes how constant documents appear in the modeler: fixed icons, a sort weight of 7,
 * placement in the resources category, and opening the editor right after a new constant is
 * created.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Constants;

[Service]
public class ConstantDocumentTypeView : NamedDocumentTypeView<Constant>
{
    public override Eto.Drawing.Image EtoIcon => Zenranix.Modeler.Theming.EtoIcons.Constant;

    public override System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.Constant;

    public override float Weight => 7;
    public override INamedDocumentCategory Category => Categories.ResourcesCategory;
    public override bool EditNewDocument => true;

    protected override void CollectFindDocumentColumns(FindDocumentColumnCollector<Constant> collector)
    {
        base.CollectFindDocumentColumns(collector);
        // Adds three columns after the base ones; the exposed flag is shown as a localized yes or
        // no string rather than a raw boolean.
        collector.Column("Data type", constant => constant.DataType.ToString())
            .Column("Exposed to client", constant => (string)constant.ExposedToClient.ToYesNoLocalizableString())
            .Column("Default value", constant => constant.DefaultValue);
    }
}
