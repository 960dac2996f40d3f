/*
 * View whose height can be set from outside to a preferred value.
 */
namespace Zenranix.Modeler.WebUI.Forms.Elements
{
  public interface ICanGrowVertically : IDeterminesHeight, IFormsView
  {
    void SetPreferredHeight(int preferredHeight);
  }
}
