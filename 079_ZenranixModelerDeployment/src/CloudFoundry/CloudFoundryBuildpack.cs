/*
 * Pairs the selected buildpack with the default one; IsDefault compares them with ordinal
 * equality, so two nulls count as default, and IsEmpty is true for a null or empty selection.
 */
#nullable disable
namespace Zenranix.Modeler.Deployment.CloudFoundry
{
  public class CloudFoundryBuildpack
  {
    public CloudFoundryBuildpack(string selected, string @default)
    {
      this.Selected = selected;
      this.Default = @default;
    }

    public string Selected { get; }

    public string Default { get; }

    public bool IsDefault => string.Equals(this.Selected, this.Default);

    public bool IsEmpty => string.IsNullOrEmpty(this.Selected);
  }
}
