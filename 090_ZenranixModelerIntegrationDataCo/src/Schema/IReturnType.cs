/*
 * The type an action returns, as its original name and platform type.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema
{
    public interface IReturnType
    {
        string OriginalType { get; }

        IZenranixType ZenranixType { get; }

        PlatformSupport PlatformSupport { get; set; }
    }
}
