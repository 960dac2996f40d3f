/*
 * Abstract edit controller base that only forwards the label flag upward.
 */
namespace Zenranix.Modeler.Utility.Forms
{
  public abstract class NormalEditController<T> : EditController<T>
  {
    public NormalEditController(bool showLabel)
      : base(showLabel)
    {
    }
  }
}
