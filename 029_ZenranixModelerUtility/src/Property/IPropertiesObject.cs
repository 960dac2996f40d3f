/*
 * Contract for an object that fills a property collection and takes part in committing through
 * before and after hooks.
 */
namespace Zenranix.Modeler.Utility.Property
{
    public interface IPropertiesObject
    {
        void CollectProperties(PropertyCollection properties);
        bool BeforeCommit();
        void AfterCommit();
    }
}
