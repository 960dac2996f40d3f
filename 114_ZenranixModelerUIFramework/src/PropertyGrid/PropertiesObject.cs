/*
 * Base properties object that adds no properties, accepts every commit and does nothing after
 * commit. Subclasses override the hooks they need.
 */
namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    public class PropertiesObject : IPropertiesObject
    {
        public virtual void CollectProperties(PropertyCollection properties)
        {
        }

        public virtual bool BeforeCommit()
        {
            return true;
        }

        public virtual void AfterCommit()
        {
        }
    }
}
