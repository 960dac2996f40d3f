namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
  using Zenranix.Modeler.Common;
  using Zenranix.Modeler.UIFramework;
  using Zenranix.Modeler.Utility;

  /// <summary>
  /// The name control of the widget forms; the form cannot be confirmed while the name is not a
  /// valid name.
  /// </summary>
  public class NamedElementFormPart
  {
    private readonly INamedElement element;

    public NamedElementFormPart(INamedElement element)
    {
      this.element = element;
    }

    public void CollectControls(IGroup grp)
    {
      grp.AddTextBox("Name")
        .Get(() => element.Name)
        .Set(v => element.Name = v)
        .Validate(() =>
        {
          var result = NameUtil.IsValidName(NameConfig.Strict, element.Name);
          return result.Successful ? null : Validation.BlockingError(result.ErrorMessage);
        });
    }

    public bool OnOKPressed()
    {
      return NameUtil.IsValidName(NameConfig.Strict, element.Name).Successful;
    }
  }
}
