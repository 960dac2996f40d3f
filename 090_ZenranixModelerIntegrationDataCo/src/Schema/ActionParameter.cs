namespace Zenranix.Modeler.Integration.DataContract.Schema;

/// <summary>
/// OriginalType keeps the service's type name while ZenranixType holds the mapped type.
/// </summary>
public class ActionParameter : IActionParameter
{
    public string Name { get; set; }
    public string OriginalType { get; set; }
    public IZenranixType ZenranixType { get; set; }
    public bool CanBeEmpty { get; set; }

    public PlatformSupport PlatformSupport { get; set; }
    public ElementDocumentation Documentation { get; set; }
}
