/*
 * An XPath data source for custom widgets, labelled "Database", that adds only constructors to its
 * base.
 */
using Zenranix.Common;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;

[UIName("Database")]
[ModelClass("CustomWidgets", "CustomWidgetXPathSource", SdkName = "CustomWidgets$CustomWidgetXPathSource")]
public sealed class CustomWidgetXPathSource : XPathSourceBase {
  /// <summary>
  /// Forwards a null entity reference, so only a container is needed to create the source.
  /// </summary>
  [UsedImplicitly]
  private CustomWidgetXPathSource(IDataSourceContainer container)
    : this(container, null) {
  }

  public CustomWidgetXPathSource(IDataSourceContainer container, EntityRef entityRef)
    : base(container, entityRef) {
  }
}
