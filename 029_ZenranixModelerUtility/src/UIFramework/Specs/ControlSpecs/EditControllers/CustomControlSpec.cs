/*
 * Wraps a caller-built WinForms control as a form element: createControl makes it, optionally at a
 * fixed height, updateControl refreshes it, and commitEdit runs on the cached control when edits
 * are committed. Missing update and commit delegates become no-ops. The spec targets the form and
 * has no children, and two specs are equivalent when their heights and all three delegates match.
 */
using Zenranix.Modeler.Utility.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.UIFramework.Specs.ControlSpecs.EditControllers
{
  public class CustomControlSpec<TControl> : InPanelSpec<CustomControlSpec<TControl>> where TControl : Control
  {
    private bool isResizable;
    private int? height;
    private readonly Func<TControl> createControl;
    private readonly Action<TControl> updateControl;
    private readonly Action<TControl> commitEdit;

    internal override bool IsResizable
    {
      get
      {
        return this.isResizable;
      }
    }

    public override IEnumerable<IHasChildren> Children
    {
      get
      {
        return Enumerable.Empty<IHasChildren>();
      }
    }

    public CustomControlSpec(Func<TControl> createControl, Action<TControl> updateControl = null, Action<TControl> commitEdit = null)
    {
      this.createControl = createControl;
      // No-op defaults let UpdateInnerControl and CommitEdit call the delegates without null
      // checks.
      this.updateControl = updateControl ?? (v => { });
      this.commitEdit = commitEdit ?? (v => { });
      this.Target = Target.Form;
    }

    public CustomControlSpec<TControl> Height(int height)
    {
      this.height = new int?(height);
      return this;
    }

    public CustomControlSpec<TControl> Resizable(bool isResizable = true)
    {
      this.isResizable = isResizable;
      return this;
    }

    internal override void CommitEdit()
    {
      // The caller's commit runs first, on the cached inner control cast to TControl, then the
      // base commit.
      this.commitEdit((TControl) this.GetCachedInnerControl());
      base.CommitEdit();
    }

    internal override bool IsEquivalentTo(FormElement that)
    {
      CustomControlSpec<TControl> customControlSpec = that as CustomControlSpec<TControl>;
      // Nullable Equals treats two unset heights as equal.
      if (customControlSpec == null || !customControlSpec.height.Equals(this.height))
        return false;
      if (FuncUtil.CompareDelegates(customControlSpec.createControl, this.createControl) && FuncUtil.CompareDelegates(customControlSpec.updateControl, this.updateControl))
        return FuncUtil.CompareDelegates(customControlSpec.commitEdit, this.commitEdit);
      else
        return false;
    }

    internal override Control CreateInnerControl(IPropertiesControl propertiesControl)
    {
      TControl control = this.createControl();
      if (this.height.HasValue)
        control.Height = this.height.Value;
      return control;
    }

    protected override void UpdateInnerControl(Control innerControl)
    {
      // The cast expects the control made by CreateInnerControl.
      this.updateControl((TControl) innerControl);
    }
  }
}
