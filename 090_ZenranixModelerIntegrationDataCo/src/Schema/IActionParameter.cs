/*
 * One action parameter, pairing the service's original type name with its platform type and
 * whether it may be empty.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema
{
    public interface IActionParameter
    {
        string Name { get; }

        string OriginalType { get; }

        IZenranixType ZenranixType { get; }

        bool CanBeEmpty { get; }

        PlatformSupport PlatformSupport { get; set; }

        ElementDocumentation Documentation { get; set; }
    }
}
