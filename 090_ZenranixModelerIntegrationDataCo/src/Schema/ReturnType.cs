/*
 * Action return type that keeps the service type name, the mapped type and a support verdict.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema;

public class ReturnType : IReturnType
{
    public string OriginalType { get; set; }
    public IZenranixType ZenranixType { get; set; }

    public PlatformSupport PlatformSupport { get; set; }
}
