/*
 * Pairs an entity path data source with a grid sort bar that it owns. The constructor creates the
 * bar, and the setter rejects null and points the new bar's Container back at this source. Check
 * validates the sort bar only after the base checks pass.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;

[ModelClass("Forms", "SortableEntityPathSource", SdkName = "Pages$SortableEntityPathSource")]
public abstract class SortableEntityPathSource : EntityPathSource, IGridSortBarContainer, IEntityContainer, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IElement {
  private GridSortBar sortBar;

  [ModelProperty("SortBar", RetentionType.OwnPart, SdkName = "sortBar")]
  public GridSortBar SortBar {
    get {
      return this.sortBar;
    }
    set {
      if (value == null) {
        throw new ArgumentNullException("value");
      }
      this.sortBar = value;
      // This links the replacement bar back to this source, the same way the bar built in the
      // constructor is linked.
      value.Container = this;
    }
  }

  public override bool Check(IProblems problems) {
    // If the base check fails, the method returns false and the sort bar is never checked.
    if (!base.Check(problems))
      return false;
    SortBar.Check(problems, null);
    // The sort bar check only adds problems; it does not change this return value.
    return true;
  }

  protected SortableEntityPathSource(IDataSourceContainer container, EntityRef entityRef)
    : base(container, entityRef) {
    sortBar = new GridSortBar(this);
  }
}
