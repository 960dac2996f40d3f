/*
 * Base for controllers that build and refresh one WinForms edit control for a typed property spec.
 * Init must run first: it stores the spec and has the subclass create the control. Later Update
 * calls swap in a new spec and have the subclass refresh that control. Equality rests on runtime
 * type plus the label flag.
 */
using System;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Forms
{
  public abstract class EditController<T>
  {
    private EditControllerPropertySpec<T> property;
    private Control editControl;
    private readonly bool showLabel;

    protected EditControllerPropertySpec<T> Property
    {
      get
      {
        return this.property;
      }
    }

    protected internal Control EditControl
    {
      get
      {
        return this.editControl;
      }
    }

    internal bool ShowLabel
    {
      get
      {
        return this.showLabel;
      }
    }

    public virtual bool CanGrowVertically
    {
      get
      {
        return false;
      }
    }

      public event Action PropertyValueChanged;

    protected EditController(bool showLabel)
    {
      this.property = (EditControllerPropertySpec<T>) null;
      this.editControl = (Control) null;
      this.showLabel = showLabel;
    }

    internal void Init(EditControllerPropertySpec<T> propertySpec)
    {
      // The spec is stored before CreateEditControl runs so the subclass can read Property while
      // building the control.
      this.property = propertySpec;
      this.editControl = this.CreateEditControl();
    }

    internal void Update(EditControllerPropertySpec<T> propertySpec)
    {
      this.property = propertySpec;
      this.UpdateEditControl();
    }

    protected abstract Control CreateEditControl();

    protected abstract void UpdateEditControl();

    protected internal virtual void CommitEdit()
    {
    }

    protected void RaisePropertyValueChanged()
    {
      // With no subscribers the event is null, and invoking it would throw NullReferenceException.
      if (this.PropertyValueChanged == null)
        return;
      this.PropertyValueChanged();
    }

    public override bool Equals(object obj)
    {
      if (obj != null && obj.GetType() == this.GetType())
        return ((EditController<T>) obj).showLabel == this.showLabel;
      else
        return false;
    }

    protected bool Equals(EditController<T> other)
    {
      if (object.ReferenceEquals((object) null, (object) other))
        return false;
      if (object.ReferenceEquals((object) this, (object) other))
        return true;
      return other.showLabel.Equals(this.showLabel);
    }

    public override int GetHashCode()
    {
      // Hashing only the type keeps equal controllers, which share type and showLabel, on equal
      // hashes.
      return this.GetType().GetHashCode();
    }
  }
}
