/*
 * Presents a string property as a link label that runs a supplied action when clicked, with
 * optional label, top padding and font style. The control is built once; each update sets the text
 * and refits the height only when the text changes. Equality and hashing extend the base rule with
 * the click action, padding and font style.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Forms
{
  public sealed class LinkLabelEditController : NormalEditController<string>
  {
    private LinkLabel label;
    private readonly Action onClick;
    private readonly int topPadding;
    private readonly FontStyle fontStyle;

    public LinkLabelEditController(Action onClick)
      : this(onClick, false, 0, FontStyle.Regular)
    {
    }

    public LinkLabelEditController(Action onClick, bool showLabel, int topPadding, FontStyle fontStyle)
      : base(showLabel)
    {
      this.onClick = onClick;
      this.topPadding = topPadding;
      this.fontStyle = fontStyle;
    }

    protected override Control CreateEditControl()
    {
      this.label = new LinkLabel();
      // The handler is attached once, at creation, and runs onClick on each click.
      this.label.LinkClicked += (LinkLabelLinkClickedEventHandler) ((s, e) => this.onClick());
      if (this.fontStyle != FontStyle.Regular)
        this.label.Font = new Font(this.label.Font, this.fontStyle);
      // The height covers the top padding, e.g. topPadding 4 gives 24.
      this.label.Height = 20 + this.topPadding;
      this.label.Padding = new Padding(0, this.topPadding, 0, 0);
      return (Control) this.label;
    }

    protected override void UpdateEditControl()
    {
      string text = (string) this.Property.GetValue();
      if (this.label.Text == text)
        return;
      this.label.Text = text;
      Size size = this.label.Size;
      // With the height bound raised to 10000, GetPreferredSize fits the height to the new text at
      // the current width, replacing the height set at creation.
      size.Height = 10000;
      this.label.Height = this.label.GetPreferredSize(size).Height;
    }

    public bool Equals(LinkLabelEditController other)
    {
      if (object.ReferenceEquals((object) null, (object) other))
        return false;
      if (object.ReferenceEquals((object) this, (object) other))
        return true;
      // Needs the base match on showLabel plus an equal click delegate, padding and font style.
      return base.Equals((EditController<string>) other) && object.Equals((object) other.onClick, (object) this.onClick) && (other.topPadding == this.topPadding && object.Equals((object) other.fontStyle, (object) this.fontStyle));
    }

    public override bool Equals(object obj)
    {
      if (object.ReferenceEquals((object) null, obj))
        return false;
      if (object.ReferenceEquals((object) this, obj))
        return true;
      // An object of another type becomes null through as and so compares false.
      return this.Equals(obj as LinkLabelEditController);
    }

    public override int GetHashCode()
    {
      int hashCode = base.GetHashCode();
      // A null onClick contributes 0 to the hash.
      hashCode = hashCode * 397 ^ (this.onClick != null ? this.onClick.GetHashCode() : 0);
      hashCode = hashCode * 397 ^ this.topPadding;
      hashCode = hashCode * 397 ^ ((object) this.fontStyle).GetHashCode();
      return hashCode;
    }

    public static bool operator ==(LinkLabelEditController left, LinkLabelEditController right)
    {
      return object.Equals((object) left, (object) right);
    }

    public static bool operator !=(LinkLabelEditController left, LinkLabelEditController right)
    {
      return !object.Equals((object) left, (object) right);
    }
  }
}
