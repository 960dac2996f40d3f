/*
 * Shows an integer property as an unlabelled progress bar with range 0 to 100, either continuous
 * or marquee. Updates clamp the value into range and skip unchanged values. Equality and hashing
 * add the marquee flag to the base type-and-label rule.
 */
using System;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Forms
{
  public sealed class ProgressBarEditController : NormalEditController<int>
  {
    private ProgressBar progressBar;
    private readonly bool useMarqueeStyle;

    public ProgressBarEditController(bool useMarqueeStyle)
      : base(false)
    {
      this.useMarqueeStyle = useMarqueeStyle;
    }

    protected override Control CreateEditControl()
    {
      this.progressBar = new ProgressBar();
      this.progressBar.Height = 16;
      this.progressBar.Minimum = 0;
      this.progressBar.Maximum = 100;
      this.progressBar.Style = this.useMarqueeStyle ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
      return (Control) this.progressBar;
    }

    protected override void UpdateEditControl()
    {
      int value = this.Property.GetValue();
      // ProgressBar.Value throws outside Minimum..Maximum, so the value is clamped first: 150
      // becomes 100 and -5 becomes 0.
      int clampedValue = Math.Min(Math.Max(value, 0), 100);
      if (this.progressBar.Value == clampedValue)
        return;
      this.progressBar.Value = clampedValue;
    }

    public override bool Equals(object obj)
    {
      // base.Equals has already confirmed obj has this exact runtime type, so the cast cannot
      // fail.
      if (base.Equals(obj))
        return ((ProgressBarEditController) obj).useMarqueeStyle == this.useMarqueeStyle;
      else
        return false;
    }

    public override int GetHashCode()
    {
      // XOR with the flag keeps equal controllers on equal hashes.
      return base.GetHashCode() ^ this.useMarqueeStyle.GetHashCode();
    }

    public bool Equals(ProgressBarEditController other)
    {
      if (object.ReferenceEquals((object) null, (object) other))
        return false;
      if (object.ReferenceEquals((object) this, (object) other))
        return true;
      return base.Equals((EditController<int>) other) && other.useMarqueeStyle.Equals(this.useMarqueeStyle);
    }

    public static bool operator ==(ProgressBarEditController left, ProgressBarEditController right)
    {
      return object.Equals((object) left, (object) right);
    }

    public static bool operator !=(ProgressBarEditController left, ProgressBarEditController right)
    {
      return !object.Equals((object) left, (object) right);
    }
  }
}
