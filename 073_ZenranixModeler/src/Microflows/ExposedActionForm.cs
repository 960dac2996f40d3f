/*
 * Builds the tab that lets a microflow be exposed as a toolbox action. Subclasses supply a pointer
 * to the action-info slot and a description. CollectControls adds an Information box and a
 * Settings box with an expose checkbox. Caption, category and icon fields appear only when info
 * already exists at build time.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects;
using Zenranix.Common.Util;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.Microflows
{
  public abstract class ExposedActionForm : IExposedActionForm
  {
    public abstract string Name { get; }
    public abstract float Weight { get; }
    
    protected abstract Pointer<MicroflowActionInfo> GetActionInfo(Microflow microflow);
    protected abstract string GetInformationText(Microflow microflow);
    
    public virtual bool IsVisible => true;

    public void CollectControls(Microflow microflow, IGroup tabPage, IUIFrameworkForm form)
    {
      var informationGroup = tabPage.AddGroupBox("Information");
      informationGroup.AddLabel(GetInformationText(microflow));

      var settingsGroup = tabPage.AddGroupBox("Settings");
      var actionInfoPointer = GetActionInfo(microflow);
      // Ticking the box creates fresh info with defaults taken from the names, so "CreateOrder" in
      // module "OrderModule" would likely give "Create Order" and "Order Module". Unticking stores
      // null.
      settingsGroup.AddCheckBox(Name)
        .Get(() => actionInfoPointer.Get() != null)
        .Set(shouldExpose => {
          actionInfoPointer.Set(shouldExpose ? new MicroflowActionInfo(microflow)
          {
            Caption = microflow.Name.DeCamelCase(),
            Category = microflow.GetModule().Name.DeCamelCase()
          } : null);
        });
      // Read once: the fields below are bound to this instance and are not added when the
      // microflow is not exposed.
      var actionInfo = actionInfoPointer.Get();

      if (actionInfo is null)
        return;

      // An empty caption or category is a blocking validation error.
      settingsGroup.AddTextBox("Caption")
        .Set(s => actionInfo.Caption = s)
        .Get(() => actionInfo.Caption)
        .Validate(() => Validation.BlockingError(!string.IsNullOrEmpty(actionInfo.Caption), "Caption is required"));

      settingsGroup.AddTextBox("Category")
        .Get(() => actionInfo.Category)
        .Set(s => actionInfo.Category = s)
        .Validate(() => Validation.BlockingError(!string.IsNullOrEmpty(actionInfo.Category), "Category is required"));

      settingsGroup.AddIdentifierSelector<ImageIdentifier, MxImage>(microflow, "Icon", 
          (MxImage image) => CommonSelectors.SelectImage(microflow, image))
        .Get(() => actionInfo.IconId)
        .Set(v => actionInfo.IconId = v);
    }
  }
}
